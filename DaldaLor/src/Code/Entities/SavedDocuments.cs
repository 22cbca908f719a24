/*
 * LiteDB record that keeps a list of document strings with their path, type, creation date and
 * deletion date.
 */
using System;
using System.Collections.Generic;

namespace DaldaLor.Code.Entities
{
    public class SavedDocuments
    {
        public LiteDB.ObjectId Id { get; set; }
        public List<string> Documents { get; set; }
        public string Path { get; set; }
        public string DocType { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime DeletedDate { get; set; }

        /// <summary>
        /// Documents starts as an empty list, so callers can add to it without a null check.
        /// </summary>
        public SavedDocuments()
        {
            Documents = new List<string>();
        }


    }
}
