/*
 * Result shape pairing a success flag with an image's Guid.
 */
using System;

namespace PalidinMiddleWare.Models
{
    public class ImagePayloadModel
    {
        public bool Success { get; set; }
        public Guid ImageId { get; set; }
    }
}
