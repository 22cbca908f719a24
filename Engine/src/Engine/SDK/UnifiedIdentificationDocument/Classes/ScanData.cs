/*
 * Holds scanned code data in both text and byte form and keeps the two in step when constructed.
 * It uses ASCII for 1D barcodes, QR codes and MRZ lines, and ISO-8859-1 for PDF417.
 */
using Engine.SDK.UnifiedIdentificationDocument.Enums;
using System;
using System.Runtime.Serialization;
using System.Text;

namespace Engine.SDK.UnifiedIdentificationDocument.Classes
{
    [Serializable]
    public class ScanData
    {
        [DataMember]
        public string ASCIIData { get; set; }

        [DataMember]
        public byte[] BinaryData { get; set; }

        [DataMember]
        public ScanDataType DataType { get; set; } = ScanDataType.PDF417;

        /// <summary>
        /// ISO-8859-1 maps each byte value 0–255 to exactly one character, so PDF417 bytes
        /// round-trip through ASCIIData unchanged.
        /// </summary>
        private static Encoding Iso88591 => Encoding.GetEncoding("ISO-8859-1");

        /***** Constructor declarations. *****/
        public ScanData()
        {

        }
        public ScanData(ScanDataType dataType, string ascii)
        {
            // Set Calsses Property Values
            DataType = dataType;
            ASCIIData = ascii;

            // A data type not listed below leaves BinaryData null.
            switch (dataType)
            {
                case ScanDataType.Barcode1D:
                case ScanDataType.QRCode:
                case ScanDataType.Mrz:
                case ScanDataType.Rfid_Mrz:
                    // ASCII encoding replaces any character above 127 with '?', so such characters
                    // are not kept in BinaryData.
                    BinaryData = Encoding.ASCII.GetBytes(ascii);
                    break;

                case ScanDataType.PDF417:
                    BinaryData = Iso88591.GetBytes(ascii);
                    break;
            }
        }

        public ScanData(ScanDataType dataType, byte[] bytes)
        {
            // Set Calsses Property Values
            DataType = dataType;
            BinaryData = bytes;

            // A data type not listed below leaves ASCIIData null.
            switch (dataType)
            {
                case ScanDataType.Barcode1D:
                case ScanDataType.QRCode:
                case ScanDataType.Mrz:
                case ScanDataType.Rfid_Mrz:
                    // Bytes above 127 decode to '?', so the text can lose information that
                    // BinaryData still holds.
                    ASCIIData = Encoding.ASCII.GetString(bytes);
                    break;

                case ScanDataType.PDF417:
                    ASCIIData = Iso88591.GetString(bytes);
                    break;
            }
        }
    }
}
