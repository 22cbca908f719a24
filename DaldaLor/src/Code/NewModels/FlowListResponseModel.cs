/*
 * Pairs a workflow's Guid with its name for listing flows.
 */
using System;

namespace DaldaLor.Code.NewModels
{
    public class FlowListResponseModel
    {
        public Guid WorkflowId { get; set; }
        public string FlowName { get; set; }
    }
}
