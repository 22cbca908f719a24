/*
 * Extends the common test result with a page image and the rectangle on it that the result refers
 * to; AuthenticationTest, CrossMatch and VerificationTest build on it.
 */
using Engine.SDK.UnifiedIdentificationDocument.Enums;
using System;
using System.Drawing;
using System.Runtime.Serialization;

namespace Engine.SDK.UnifiedIdentificationDocument.Classes.Tests
{
    [Serializable]
    [DataContract(IsReference = true)]
    public class Alert : TestBase
    {
        [DataMember]
        public DocumentImage Image { get; set; }

        [DataMember]
        public Rectangle ImageRectangle { get; set; }

        public Alert() { }

        /// <summary>
        /// Name, description and result are passed on to and stored by TestBase.
        /// </summary>
        public Alert(string name, string description, TestResult result, DocumentImage image, Rectangle imageRectangle)
            : base(name, description, result)
        {
            Image = image;
            ImageRectangle = imageRectangle;
        }
    }
}
