/*
 * Enumerations describing document data: a flags set of extractable fields and images,
 * authentication outcomes, and the physical source a value was read from.
 */
namespace DaldaLor.Code.DocEngines
{
    /// <summary>
    /// UV complete data set for each document
    /// Converted from AssureTec.AssureID.DocumentData.FieldKey
    /// </summary>
    [System.Flags]
    public enum EnumUVFields
    {
        /// <summary>
        /// Each value is a distinct power of two, so fields combine with bitwise OR, e.g. LastName
        /// | FirstName = 32 + 64 = 96.
        /// </summary>
        DocumentClassCode = 1,
        DocumentClassName = 2,
        DocumentNumber = 4,
        IssuingStateName = 8,
        IssuingStateCode = 16,
        LastName = 32,
        FirstName = 64,
        TransactionDate = 128,
        IssueDate = 256,
        ExpirationDate = 512,
        DateOfBirth = 1024,
        Fullname = 2048,
        Sex = 4096,
        Address = 8192,
        HeightAndWeight = 16384,
        HairAndEye = 32768,
        NationalityAndBirthPlace = 65536,
        PortraitImage = 131072,
        IDFrontImage = 262144,
        OtherImages = 524288
    }


    public enum PalidinAuthResult
    {
        /// <summary>
        /// Unknown sits at -1, so default(PalidinAuthResult) is Passed.
        /// </summary>
        Unknown = -1,
        Passed = 0,
        Failed = 1,
        Skipped = 2,
        Caution = 3,
        Attention = 4
    }
}

namespace DaldaLor.Code
{
    public enum PalidinDocumentDataSource
    {
        Unknown = 0,
        Barcode1D = 1,
        Barcode2D = 2,
        ContactlessChip = 3,
        MachineReadableZone = 4,
        MagneticStripe = 5,
        VisualInspectionZone = 6,
        Other = 7
    }
}
