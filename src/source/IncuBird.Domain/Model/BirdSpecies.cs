/*
 * Species record holding only a name on top of the Entity Id.
 */
namespace IncuBird.Domain.Model
{
    public class BirdSpecies : Entity
    {
        public string Name { get; set; }
    }
}
