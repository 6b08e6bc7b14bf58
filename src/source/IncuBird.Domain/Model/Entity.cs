/*
 * Base of all stored records; Repository.Add sets Id to the highest stored Id plus one.
 */
namespace IncuBird.Domain.Model
{
    public class Entity
    {
        public int Id { get; set; }
    }
}
