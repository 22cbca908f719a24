using System;

namespace DaldaLor.Code.RestModels
{
    /// <summary>
    /// The unit that the register route answers with; Id becomes the unit's global id.
    /// </summary>
    public class ZenvilixUnit
    {
        public Guid? Id { get; set; }
    }
}
