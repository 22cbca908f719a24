/*
 * Pairs an alert name and its source with an AssureID SDK AuthenticationResult.
 */
using AssureTec.AssureID.SDK.TransactionDocument;

namespace DaldaLor.Code.NewModels
{
    public class AlertCardFlowResponseModel
    {
        public AuthenticationResult AlertResult { get; set; }
        public string AlertName { get; set; }
        public string Source { get; set; }
    }
}
