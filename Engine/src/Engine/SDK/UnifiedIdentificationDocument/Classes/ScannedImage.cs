/*
 * Holds one raw scanned image with its resolution, light source and page number. Unset fields
 * default to 96 by 96 DPI, white light and page 1.
 */
using Engine.SDK.UnifiedIdentificationDocument.Enums;
using System;
using System.Runtime.Serialization;

namespace Engine.SDK.UnifiedIdentificationDocument.Classes
{
    [Serializable]
    public class ScannedImage
    {
        [DataMember]
        public byte[] Image { get; set; }

        [DataMember]
        public float DpiX { get; set; } = 96;

        [DataMember]
        public float DpiY { get; set; } = 96;

        [DataMember]
        public LightSource LightSource { get; set; } = LightSource.White;

        [DataMember]
        public int PageNumber { get; set; } = 1;
    }
}
