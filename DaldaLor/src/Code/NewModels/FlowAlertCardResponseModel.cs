/*
 * Wraps a flow's alert card entries in one list.
 */
using System.Collections.Generic;

namespace DaldaLor.Code.NewModels
{
    public class FlowAlertCardResponseModel
    {
        public List<AlertCardFlowResponseModel> AlertList { get; set; }
    }
}
