/*
 * Carries a success flag together with the Guid of an image.
 */
using System;

namespace DaldaLor.Code.Entities
{
    public class ImagePayloadModel
    {
        public bool Success { get; set; }

        public Guid ImageId { get; set; }
    }
}
