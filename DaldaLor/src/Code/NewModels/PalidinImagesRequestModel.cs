/*
 * Links one image, by ImageId, to its document through PalidinDocumentId, with its image class and
 * storage address string.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DaldaLor.Code.NewModels
{
    public class PalidinImagesRequestModel
    {
        public Guid ImageId { get; set; }
        public Guid PalidinDocumentId { get; set; }
        public string ImageClass { get; set; }
        public string StorageAddress { get; set; }
    }
}
