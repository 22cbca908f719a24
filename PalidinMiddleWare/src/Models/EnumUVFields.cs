/*
 * Document fields as bit flags. Each member is a distinct power of two from 1 to 524288, so a set
 * of fields combines with OR. No member is zero.
 */
using System;

namespace PalidinMiddleWare.Models
{
    [Flags]
    public enum EnumUVFields
    {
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
}
