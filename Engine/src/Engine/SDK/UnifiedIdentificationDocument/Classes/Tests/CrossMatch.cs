/*
 * An alert for one field compared across two data sources. It keeps the field name, both sources,
 * and the value each source gave for that field.
 */
using Engine.SDK.UnifiedIdentificationDocument.Enums;
using System;
using System.Drawing;
using System.Runtime.Serialization;

namespace Engine.SDK.UnifiedIdentificationDocument.Classes.Tests
{
    [Serializable]
    [DataContract(IsReference = true)]
    public sealed class CrossMatch : Alert
    {
        [DataMember]
        public string Field { get; set; }
        [DataMember]
        public DataSource DataSource1 { get; set; }
        [DataMember]
        public DataSource DataSource2 { get; set; }
        [DataMember]
        public string Source1Value { get; set; }
        [DataMember]
        public string Source2Value { get; set; }
     

        public CrossMatch()
            : base()
        {

        }

        /// <summary>
        /// Unlike the other alert types, this constructor takes the rectangle before the image as
        /// its last two arguments. It hands them to Alert in Alert's own order, image first and
        /// then crossmatchRegion as the image rectangle.
        /// </summary>
        public CrossMatch(string name, string description, TestResult result, string field, DataSource dataSource1, DataSource dataSource2,
            string source1Value, string source2Value, Rectangle crossmatchRegion, DocumentImage image)
            : base(name, description, result, image, crossmatchRegion)
        {
            Field = field;
            DataSource1 = dataSource1;
            DataSource2 = dataSource2;
            Source1Value = source1Value;
            Source2Value = source2Value;
        }
    }
}
