/*
 * An alert for one authentication test. It adds the test type and a reference image, held as raw
 * bytes, beside the page image and rectangle inherited from Alert.
 */
using Engine.SDK.UnifiedIdentificationDocument.Enums;
using System;
using System.Drawing;
using System.Runtime.Serialization;

namespace Engine.SDK.UnifiedIdentificationDocument.Classes.Tests
{
    [Serializable]
    [DataContract(IsReference = true)]
    public sealed class AuthenticationTest : Alert
    {
        [DataMember]
        public byte[] ReferenceImage { get; set; }
        [DataMember]
        public AuthenticationTestType TestType { get; set; }

        public AuthenticationTest()
            : base()
        {
        }

        /// <summary>
        /// The first five arguments pass straight through to Alert, and from there to TestBase.
        /// </summary>
        public AuthenticationTest(string name, string description, TestResult result, 
            DocumentImage image, Rectangle imageRectangle, byte[] referenceImage, 
            AuthenticationTestType testType)
            : base(name, description, result, image, imageRectangle)
        {
            ReferenceImage = referenceImage;
            TestType = testType;
        }
    }
}
