using System;
using System.Runtime.Serialization;

namespace Engine.SDK.UnifiedIdentificationDocument.Classes
{
    /// <summary>
    /// Specification of the classified document.
    /// </summary>
    [Serializable]
    [DataContract(IsReference = true)]
    public class DocumentSpecification
    {
    }
}
