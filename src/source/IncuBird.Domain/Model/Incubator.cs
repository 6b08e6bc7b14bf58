/*
 * Incubator record whose Id is what IncubatorId in other records refers to.
 */
namespace IncuBird.Domain.Model
{
    public class Incubator : Entity
    {
        public string Name { get; set; }
    }
}
