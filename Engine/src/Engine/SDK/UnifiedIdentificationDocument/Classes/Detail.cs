/*
 * Records one extracted field: the source it came from, its name and text value, the cropped
 * region bytes, and the page image and rectangle it was read from. Because DocumentImage also uses
 * IsReference, many details can point at the same image without it being serialized once per
 * detail.
 */
using Engine.SDK.UnifiedIdentificationDocument.Enums;
using System;
using System.Drawing;
using System.Runtime.Serialization;

namespace Engine.SDK.UnifiedIdentificationDocument.Classes
{
    [Serializable]
    [DataContract(IsReference = true)]
    public class Detail
    {
        [DataMember]
        public DataSource DataSource { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Value { get; set; }
        [DataMember]
        public byte[] RegionData { get; set; }
        [DataMember]
        public DocumentImage SourceImage { get; set; }
        [DataMember]
        public Rectangle ImageRectangle { get; set; }
        [DataMember]
        public string Language { get; set; }

        public Detail() { }

        /// <summary>
        /// Language defaults to an empty string. The parameter order puts imageRectangle before
        /// sourceImage, which is the reverse of the property order.
        /// </summary>
        public Detail(DataSource dataSource, string name, string value, byte[] regionData, Rectangle imageRectangle, DocumentImage sourceImage, string language = "")
        {
            // Set Calsses Property Values
            DataSource = dataSource;
            Name = name;
            Value = value;
            RegionData = regionData;
            ImageRectangle = imageRectangle;
            SourceImage = sourceImage;
            Language = language;
        }
    }
}
