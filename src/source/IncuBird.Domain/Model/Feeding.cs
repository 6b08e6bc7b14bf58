/*
 * Feeding event tied to a bird by BirdId; Time orders paged results.
 */
using System;

namespace IncuBird.Domain.Model
{
    public class Feeding : Entity
    {
        public int BirdId { get; set; }
        public DateTime Time { get; set; }
    }
}
