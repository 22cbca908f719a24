using System;
using System.Collections.Generic;
using LiteDB;

namespace PalidinResources.Entities
{
    /// <summary>
    /// Saved document files under one path and type, as stored in the history database.
    /// </summary>
    public class SavedDocuments
    {
        public ObjectId Id { get; set; }
        public List<string> Documents { get; set; }
        public string Path { get; set; }
        public string DocType { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime DeletedDate { get; set; }
    }
}
