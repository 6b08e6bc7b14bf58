/*
 * Subspecies record holding only a name, with no link to a species.
 */
namespace IncuBird.Domain.Model
{
    public class BirdSubSpecies : Entity
    {
        public string Name { get; set; }
    }
}
