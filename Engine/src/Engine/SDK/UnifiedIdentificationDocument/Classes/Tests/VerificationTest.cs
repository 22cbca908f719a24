/*
 * An alert that carries a reference image as raw bytes alongside the inherited page image and
 * rectangle, like AuthenticationTest but without a test type.
 */
using Engine.SDK.UnifiedIdentificationDocument.Enums;
using System;
using System.Drawing;
using System.Runtime.Serialization;

namespace Engine.SDK.UnifiedIdentificationDocument.Classes.Tests
{
    [Serializable]
    [DataContract(IsReference = true)]
    public sealed class VerificationTest : Alert
    {
        [DataMember]
        public byte[] ReferenceImage { get; set; }

        public VerificationTest()
            : base()
        {
        }

        /// <summary>
        /// Name, description and result reach TestBase through Alert's constructor.
        /// </summary>
        public VerificationTest(string name, string description, TestResult result, DocumentImage image, 
            Rectangle imageRectangle, byte[] referenceImage)
            : base(name, description, result, image, imageRectangle)
        {
            ReferenceImage = referenceImage;
        }
    }
}
