/*
 * Attendance record for one user and day; LogOutTime stays null until logout sets it.
 */
using System;

namespace IncuBird.Domain.Model
{
    public class UserAttendanceDay : Entity
    {
        public string UserName { get; set; }
        public DateTime LogInTime { get; set; }
        public DateTime? LogOutTime { get; set; }
    }
}
