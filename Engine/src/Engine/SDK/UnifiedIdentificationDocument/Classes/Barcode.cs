/*
 * Models a decoded barcode as a Detail that also records its BarcodeType; all other data lives in
 * the base class.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using Engine.SDK.Interfaces;
using Engine.SDK.UnifiedIdentificationDocument.Enums;

namespace Engine.SDK.UnifiedIdentificationDocument.Classes
{
    [Serializable]
    [DataContract(IsReference = true)]
    public class Barcode : Detail
    {
        [DataMember]
        public BarcodeType Type { get; set; }

        public Barcode() { }

        /// <summary>
        /// Forwards every argument except type to Detail, and always passes string.Empty as the
        /// base constructor's final argument.
        /// </summary>
        public Barcode(BarcodeType type, DataSource dataSource, string name, string value, byte[] data, Rectangle imageRectangle, DocumentImage sourceImage) : base(dataSource, name, value, data, imageRectangle, sourceImage, string.Empty)
        {
            this.Type = type;
        }
    }
}
