/*
 * Aggregates everything produced for one scanned identification document: device and scan details,
 * raw and processed images, extracted data such as barcodes, MRZs, magnetic stripes, names,
 * addresses, dates and numbers, the classification and overall result, the cross-match,
 * authentication, validation and verification test results, and a text log. Each value sits in a
 * private field marked for serialization and is exposed through a property that reads or replaces
 * that field without checks. Collections start empty and other references start null, except the
 * log, which starts as an empty string.
 */
using System;
using System.Collections.ObjectModel;
using System.Resources;
using System.Runtime.Serialization;
using Engine.SDK.Interfaces;
using Engine.SDK.UnifiedIdentificationDocument.Classes;
using Engine.SDK.UnifiedIdentificationDocument.Classes.Tests;
using Engine.SDK.UnifiedIdentificationDocument.Enums;

namespace Engine.SDK.UnifiedIdentificationDocument
{
    [Serializable]
    [DataContract(IsReference = true)]
    public class Document : IUnifiedIdentificationDocument
    {
        #region Device Data

        /// <summary>
        /// The data contract serializer writes and reads these private fields directly rather than
        /// the properties, so renaming a field changes the serialized member name.
        /// </summary>
        [DataMember]
        private ScannerInfo _scannerInfo;

        public ScannerInfo ScannerInfo
        {
            get { return _scannerInfo; }
            set { _scannerInfo = value; }
        }

        [DataMember]
        private ScanDetails _scanDetails;

        public ScanDetails ScanDetails
        {
            get { return _scanDetails; }
            set { _scanDetails = value; }
        }

        #endregion

        #region Images

        /// <summary>
        /// The initializer gives a new Document an empty collection, but the data contract
        /// serializer does not run field initializers when it deserializes, so a payload that omits
        /// this member leaves the field null.
        /// </summary>
        [DataMember]
        private Collection<DocumentImage> _rawImages = new Collection<DocumentImage>();

        public Collection<DocumentImage> RawImages
        {
            get { return _rawImages; }
            // Setting the property swaps in the caller's collection instance rather than copying
            // its items, and accepts null.
            set { _rawImages = value; }
        }

        [DataMember]
        private Collection<DocumentImage> _processedImages = new Collection<DocumentImage>();

        public Collection<DocumentImage> ProcessedImages
        {
            get { return _processedImages; }
            set { _processedImages = value; }
        }
        
        #endregion

        #region Data Classes

        [DataMember]
        private Collection<Barcode> _barcodes = new Collection<Barcode>();

        public Collection<Barcode> Barcodes
        {
            get { return _barcodes; }
            set { _barcodes = value; }
        }

        /// <summary>
        /// MRZ and magnetic stripe data are kept as general Detail entries, unlike barcodes, which
        /// use the Barcode subtype carrying its BarcodeType.
        /// </summary>
        [DataMember]
        private Collection<Detail> _mrzs = new Collection<Detail>();

        public Collection<Detail> Mrzs
        {
            get { return _mrzs; }
            set { _mrzs = value; }
        }

        [DataMember]
        private Collection<Detail> _magStripes = new Collection<Detail>();

        public Collection<Detail> MagStripes
        {
            get { return _magStripes; }
            set { _magStripes = value; }
        }

        [DataMember]
        private ClassificationInfo _classificationInfo;

        public ClassificationInfo ClassificationInfo
        {
            get { return _classificationInfo; }
            set { _classificationInfo = value; }
        }

        [DataMember]
        private Collection<Detail> _documentDetails = new Collection<Detail>();

        public Collection<Detail> DocumentDetails
        {
            get { return _documentDetails; }
            set { _documentDetails = value; }
        }       

        [DataMember]
        private Collection<DocumentNumber> _documentNumbers = new Collection<DocumentNumber>();

        public Collection<DocumentNumber> DocumentNumbers
        {
            get { return _documentNumbers; }
            set { _documentNumbers = value; }
        }

        [DataMember]
        private Collection<Name> _names = new Collection<Name>();

        public Collection<Name> Names
        {
            get { return _names; }
            set { _names = value; }
        }

        [DataMember]
        private Collection<Address> _addresses = new Collection<Address>();

        public Collection<Address> Addresses
        {
            get { return _addresses; }
            set { _addresses = value; }
        }

        /// <summary>
        /// Sexes and the three date collections each hold a collection rather than a single value,
        /// so more than one reading of the same field can be kept; nothing here chooses between
        /// them.
        /// </summary>
        [DataMember]
        private Collection<DocumentSex> _sexes = new Collection<DocumentSex>();

        public Collection<DocumentSex> Sexes
        {
            get { return _sexes; }
            set { _sexes = value; }
        }

        [DataMember]
        private Collection<DocumentDate> _datesOfBirth = new Collection<DocumentDate>();

        public Collection<DocumentDate> DatesOfBirth
        {
            get { return _datesOfBirth; }
            set { _datesOfBirth = value; }
        }

        [DataMember]
        private Collection<DocumentDate> _expirationDates = new Collection<DocumentDate>();

        public Collection<DocumentDate> ExpirationDates
        {
            get { return _expirationDates; }
            set { _expirationDates = value; }
        }

        [DataMember]
        private Collection<DocumentDate> _issueDates = new Collection<DocumentDate>();

        public Collection<DocumentDate> IssueDates
        {
            get { return _issueDates; }
            set { _issueDates = value; }
        }

        /// <summary>
        /// Result and ClassificationInfo start null and stay so until assigned.
        /// </summary>
        [DataMember]
        private DocumentResult _result;

        public DocumentResult Result
        {
            get { return _result; }
            set { _result = value; }
        }

        #endregion

        #region Tests

        [DataMember]
        private Collection<CrossMatch> _crossMatches = new Collection<CrossMatch>();

        public Collection<CrossMatch> CrossMatches
        {
            get { return _crossMatches; }
            set { _crossMatches = value; }
        }

        [DataMember]
        private Collection<AuthenticationTest> _authenticationTests = new Collection<AuthenticationTest>();

        public Collection<AuthenticationTest> AuthenticationTests
        {
            get { return _authenticationTests; }
            set { _authenticationTests = value; }
        }

        [DataMember]
        private Collection<DataValidationTest> _dataValidationTests = new Collection<DataValidationTest>();

        public Collection<DataValidationTest> DataValidationTests
        {
            get { return _dataValidationTests; }
            set { _dataValidationTests = value; }
        }

        /// <summary>
        /// The field name _dataVerificationTests, not the property name DataVerificationTests, is
        /// the serialized member name, and the element type is VerificationTest.
        /// </summary>
        [DataMember]
        private Collection<VerificationTest> _dataVerificationTests = new Collection<VerificationTest>();

        public Collection<VerificationTest> DataVerificationTests
        {
            get { return _dataVerificationTests; }
            set { _dataVerificationTests = value; }
        }


        #endregion

        #region Log

        /// <summary>
        /// The log starts as an empty string, so appending to it works on a new Document; after
        /// deserializing a payload without this member it is null instead.
        /// </summary>
        [DataMember]
        private string _log = string.Empty;

        public string Log
        {
            get { return _log; }
            set { _log = value; }
        }

        #endregion
    }
}
