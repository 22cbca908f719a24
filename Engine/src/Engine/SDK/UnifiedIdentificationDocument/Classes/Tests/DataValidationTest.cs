/*
 * A test result with no image attached, carrying only the name, description and result that
 * TestBase stores.
 */
using Engine.SDK.UnifiedIdentificationDocument.Enums;
using System;
using System.Runtime.Serialization;

namespace Engine.SDK.UnifiedIdentificationDocument.Classes.Tests
{
    [Serializable]
    [DataContract(IsReference = true)]
    public sealed class DataValidationTest : TestBase
    {
        public DataValidationTest() { }

        public DataValidationTest(string name, string description, TestResult result)
            : base(name, description, result)
        {

        }
    }
}
