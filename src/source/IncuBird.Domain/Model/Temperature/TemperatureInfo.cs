/*
 * Temperature reading for the incubator with IncubatorId, taken at Time.
 */
using System;

namespace IncuBird.Domain.Model.Temperature
{
    public class TemperatureInfo : Entity
    {
        public int IncubatorId { get; set; }
        public DateTime Time { get; set; }
        public double Temperature { get; set; }
    }
}
