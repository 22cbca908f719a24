/*
 * A list of Transaction serialized by DataContractSerializer as a Transactions element with
 * Transaction item elements.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace DaldaLor.Code;

[CollectionDataContract(Name = "Transactions", ItemName = "Transaction")]
public class Transactions : List<Transaction>
{
}
