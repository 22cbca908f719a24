/*
 * Base for all test results: a name, a description and a TestResult value, with the obsolete
 * Description property still serialized alongside TestDescription.
 */
using Engine.SDK.UnifiedIdentificationDocument.Enums;
using System;
using System.Runtime.Serialization;

namespace Engine.SDK.UnifiedIdentificationDocument.Classes.Tests
{
    [Serializable]
    [DataContract(IsReference = true)]
    public class TestBase
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        [Obsolete("Please use TestDescription instead")]
        public string Description { get; set; }

        [DataMember]
        public string TestDescription { get; set; }

        [DataMember]
        public TestResult Result { get; set; }


        public TestBase() { }

        public TestBase(string name, string description, TestResult testResult)
        {
            Name = name;
            TestDescription = description;
            // The obsolete Description receives the name, not the description argument; the
            // description argument goes to TestDescription.
            Description = name;
            Result = testResult;
        }
    }
}
