/*
 * Solid feeding event tied to an incubator by IncubatorId and ordered by Time.
 */
using System;

namespace IncuBird.Domain.Model
{
    public class SolidFeeding : Entity
    {
        public int IncubatorId { get; set; }
        public DateTime Time { get; set; }
    }
}
