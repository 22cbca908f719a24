/*
 * Body for an update check: the unit's Guid and installed version.
 */
using System;

namespace PalidinMiddleWare.Models
{
    public class UpdateRequest
    {
        public Guid UnitId { get; set; }
        public string CurrentVersion { get; set; }
    }
}
