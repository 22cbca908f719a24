/*
 * Models DMV lookups: DMVModel names a service with its location IDs, error and success text and a
 * list of matched person profiles. Each DMV_Profiles entry carries identity, address and record
 * fields plus a verification result, both as a string and as a DMV_DriverLicenseVerificationResult
 * of per-field match flags. DMVProfilesDisplayModel pairs a profile name with a result string for
 * display. FNameConverter cuts a multi-word first name down to its first word.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace DaldaLor.Code.Entities
{
    public class DMVModel
    {
        public string ServiceId { get; set; }
        public string ServiceName { get; set; }
        public string ServiceDescription { get; set; }
        public string Error { get; set; }
        public string Success { get; set; }
        public string LocationId { get; set; }
        public string ReadOnlyAccessLocationIds { get; set; }
        public List<DMV_Profiles> Profiles { get; set; }
    }
    public class DMV_DriverLicenseVerificationResult
    {

        /// <summary>
        /// Each flag is bool?, so besides true and false a field can be null, a third state where
        /// no match outcome is set.
        /// </summary>
        public bool? DocumentCategoryMatch { get; set; }
        public bool? PersonLastNameExactMatch { get; set; }
        public bool? PersonLastNameFuzzyPrimaryMatch { get; set; }
        public bool? PersonLastNameFuzzyAlternateMatch { get; set; }
        public bool? PersonFirstNameExactMatch { get; set; }
        public bool? PersonFirstNameFuzzyPrimaryMatch { get; set; }
        public bool? PersonFirstNameFuzzyAlternateMatch { get; set; }
        public bool? PersonMiddleNameExactMatch { get; set; }
        public bool? PersonMiddleNameFuzzyPrimaryMatch { get; set; }
        public bool? PersonMiddleNameFuzzyAlternateMatch { get; set; }
        public bool? PersonMiddleInitialMatch { get; set; }
        public bool? PersonBirthDateMatch { get; set; }
        public bool? DriverLicenseIssueDateMatch { get; set; }
        public bool? DriverLicenseExpirationDateMatch { get; set; }
        public bool? DriverLicenseNumberMatch { get; set; }
        public bool? AddressLine1Match { get; set; }
        public bool? AddressLine2Match { get; set; }
        public bool? AddressCityMatch { get; set; }
        public bool? AddressStateCodeMatch { get; set; }
        public bool? AddressZIP5Match { get; set; }
        public bool? AddressZIP4Match { get; set; }
        public bool? PersonSexCodeMatch { get; set; }
        public bool? AddressLine1FuzzyMatch { get; set; }


    }

    public class DMVProfilesDisplayModel
    {
        public string ProfileName { get; set; }
        public string ProfileResult { get; set; }
    }

    public class DMV_Profiles
    {
        public string InternalId { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string DateOfBirths { get; set; }
        public string Sex { get; set; }
        public string Address { get; set; }
        public string Country { get; set; }
        public string CountryCode { get; set; }
        public string Street1 { get; set; }
        public string Street2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ZipCode { get; set; }
        public string County { get; set; }
        public string Convictiontype { get; set; }
        public string Aliases { get; set; }
        public string Offenses { get; set; }
        public string PhotoUrl { get; set; }
        public string Source { get; set; }

        /// <summary>
        /// The result is kept twice: here as plain text, and below as structured per-field flags.
        /// </summary>
        public string VerificationResult { get; set; }
        public DMV_DriverLicenseVerificationResult DriverLicenseVerificationResult { get; set; }
        /// <summary>
        /// Replaces FirstName with its first whitespace-separated word when splitting on spaces
        /// gives more than one piece; "John" stays as it is.
        /// </summary>
        public void FNameConverter()
        {
            // A profile without a first name is left unchanged.
            if (FirstName == null)
            {
                return;
            }
            var fnameArr = new List<string>();
            fnameArr.AddRange(FirstName.Split(' '));

            var list = new List<string>();

            // Every token contains itself, so Any is true for each one and list ends up holding
            // all of them; list.Count is the number of pieces.
            foreach (var firstName in fnameArr)
            {
                bool temp = fnameArr.Any(keyword => firstName.Contains(keyword));

                if (temp)
                {
                    list.Add(firstName);
                }
            }
            // Example: "Jo Ann" splits into two pieces, so FirstName becomes "Jo"; "John " with a
            // trailing space also gives two pieces and becomes "John", since Split() breaks on any
            // whitespace.
            if (list.Count > 1)
            {
                FirstName = FirstName
                    .Split()[0];
            }

        }
            }
}
