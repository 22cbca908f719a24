/*
 * Describes one captured page image: the page name and page number, the light source and image
 * type, free-text metadata, and the image bytes held in the inherited Data property.
 */
using Engine.SDK.UnifiedIdentificationDocument.Enums;
using System;
using System.Runtime.Serialization;

namespace Engine.SDK.UnifiedIdentificationDocument.Classes
{
    [Serializable]
    [DataContract(IsReference = true)]
    public class DocumentImage : DocumentBinary
    {

        [DataMember]
        public PageName PageName { get; set; }
        [DataMember]
        public LightSource LightSource { get; set; }
        [DataMember]
        public ImageType ImageType { get; set; }
        [DataMember]
        public int PageNumber { get; set; }
        [DataMember]
        public string Metadata { get; set; }

        public DocumentImage() { }

        /// <summary>
        /// The bytes go to DocumentBinary's constructor, so Data is set before any of the page
        /// properties.
        /// </summary>
        public DocumentImage(PageName pageName, LightSource lightSource, ImageType imageType, int pageNumber, byte[] data,
            string metadata) : base(data)
        {
            // Set Calsses Property Values
            PageName = pageName;
            LightSource = lightSource;
            ImageType = imageType;
            PageNumber = pageNumber;
            Metadata = metadata;
        }
    }
}
