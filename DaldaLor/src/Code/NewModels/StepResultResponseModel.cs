/*
 * Names one workflow step and holds its AssureID AuthenticationResult.
 */
using AssureTec.AssureID.SDK.TransactionDocument;

namespace DaldaLor.Code.NewModels
{
    public class StepResultResponseModel
    {
        public string StepName { get; set; }
        public AuthenticationResult StepResult { get; set; }
    }
}
