/*
 * Gives the name under which the engine reports each document field. Every property is virtual, so
 * an engine whose SDK reports other names can override single ones, while VeridocsFields keeps
 * them all.
 */
namespace DaldaLor.Code.DocEngines
{
    /// <summary>
    /// The names under which an engine reports each document field. The reports also ask for some
    /// of them by these names ("Full Name", "Birth Date", ...).
    /// </summary>
    public class PalidinFields
    {
        public virtual string DocumentClassCode => "Document Class Code";
        public virtual string DocumentClassCodeDD => "Discriminator Number";
        public virtual string DocumentClassName => "Document Class Name";
        public virtual string DocumentNumber => "Document Number";
        public virtual string IssuingStateName => "Issuing State Name";
        public virtual string IssuingStateCode => "Issuing State Code";
        /// <summary>
        /// IssueDate, ExpirationDate and DateOfBirth are the only names that
        /// DocumentExtensions.GetFieldValueDate parses as dates; any other name gives null there.
        /// </summary>
        public virtual string IssueDate => "Issue Date";
        public virtual string ExpirationDate => "Expiration Date";
        public virtual string Surname => "Surname";
        public virtual string GivenName => "Given Name";
        public virtual string FirstName => "First Name";
        public virtual string FullName => "Full Name";
        public virtual string DateOfBirth => "Birth Date";
        public virtual string Sex => "Sex";
        public virtual string EyeColor => "Eye Color";
        public virtual string HairColor => "Hair Color";
        /// <summary>
        /// Sentinel reformats feet notation read under this name.
        /// </summary>
        public virtual string Height => "Height";
        public virtual string Weight => "Weight";
        public virtual string AddressLine1 => "Address Line 1";
        public virtual string AddressCity => "Address City";
        public virtual string AddressState => "Address State";
        public virtual string AddressPostalCode => "Address Postal Code";
        public virtual string AddressCountry => "Address Country";
        public virtual string ZipCode => "Zip Code";
        /// <summary>
        /// TransactionDate, TransactionTime and Result are not document fields: Sentinel answers
        /// them from the transaction timestamp and the override rules.
        /// </summary>
        public virtual string TransactionDate => "Transaction Date";
        public virtual string TransactionTime => "Transaction Time";
        public virtual string Result => "Result";
    }

    /// <summary>The Veridocs engine reports its details under the same names.</summary>
    public class VeridocsFields : PalidinFields
    {
    }
}
