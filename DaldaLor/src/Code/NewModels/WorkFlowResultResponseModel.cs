/*
 * Gives a workflow's name and overall AuthenticationResult, each step's own result in StepList,
 * and the RecordId Guid.
 */
using AssureTec.AssureID.SDK.TransactionDocument;
using System;
using System.Collections.Generic;

namespace DaldaLor.Code.NewModels
{
    public class WorkFlowResultResponseModel
    {
        public string WorkFlowName { get; set; }
        public AuthenticationResult WorkFlowResult { get; set; }
        public List<StepResultResponseModel> StepList { get; set; }
        public Guid RecordId { get; set; }
    }
}
