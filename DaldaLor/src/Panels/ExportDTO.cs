/*
 * Carries an identifier value with a start and an end time, and holds no logic.
 */
using System;

namespace DaldaLor.Panels
{
    public class ExportDTO
    {
        public string Tid { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
    }
}
