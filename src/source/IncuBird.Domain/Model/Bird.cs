/*
 * Bird record; IsActive selects it for BirdService.GetAllActiveBirds.
 */
namespace IncuBird.Domain.Model
{
    public class Bird : Entity
    {
        public string Name { get; set; }
        public bool IsActive { get; set; }
    }
}
