/*
 * Loads workflow data for a scanned document from the middleware: the per-step result of a flow,
 * the flows a unit may use, the alert cards of every step and the DMV lookup results. Each method
 * makes a blocking GET on one HttpClient whose BaseAddress is fixed by the constructor; headers
 * added to it stay across calls on the instance. Replies are deserialized with Newtonsoft.Json,
 * and failures are logged to NLog and Datadog. FlowDocResult and GetFlowList fall back to locally
 * built defaults, while GetAuthResultList and GetDmvResultsFlow return null in most failure cases.
 */
using System;
using System.Collections.Generic;
using DaldaLor.Code.Entities;
using DaldaLor.Code.NewModels;
using DaldaLor.Utils;
using Newtonsoft.Json;
using NLog;
using AssureTec.AssureID.SDK.TransactionDocument;

namespace DaldaLor.Code.DataAccess
{
    public class DocumentFlowResultDataAccess
    {
        /// <summary>
        /// Shared by all four methods, so default headers added by one method are still present for
        /// the next.
        /// </summary>
        private readonly System.Net.Http.HttpClient httpClient;
        private Logger logger { get; set; }
        private readonly string apiUrl = "";
        /// <summary>
        /// Each instance creates its own Datadog logger; GetDmvResultsFlow logs its transport
        /// errors only through this one.
        /// </summary>
        private DataDogLogger dataDog = new DataDogLogger("ZENVILIX-Desktop");

        /// <summary>
        /// An empty or omitted api uses TenantDetailsManager.EnterpriseEndpoint; if that is also
        /// empty, new Uri throws here.
        /// </summary>
        public DocumentFlowResultDataAccess(string api="")
        {
            logger = LogManager.GetLogger("file");
            if (!string.IsNullOrEmpty(api))
            {
                apiUrl = api;
            }
            else
            {
                apiUrl = TenantDetailsManager.EnterpriseEndpoint;
            }
            httpClient = new System.Net.Http.HttpClient { BaseAddress = new Uri(apiUrl) };
        }

        /// <summary>
        /// Trae las listas de fuentes de datos que se usaron para generar los resultados
        /// </summary>
        /// <param name="unitId"></param>
        /// <param name="documentId"></param>
        /// <returns></returns>
        public WorkFlowResultResponseModel FlowDocResult(Guid unitId, Guid documentId, RuleOverrideResult overrideResult)
        {
            // Guid.Empty returns null straight away, without building the fallback or calling the
            // server.
            if (documentId != Guid.Empty)
            {
                // Fallback built from the local rule override: one "Doc Auth." step and an overall
                // result, both set to that override. It is returned when the server answers with a
                // status other than 200 or when the request or parsing throws.
                WorkFlowResultResponseModel overrideResultModel = new WorkFlowResultResponseModel
                {
                    StepList = new List<StepResultResponseModel>
                    {
                        new StepResultResponseModel
                        {
                            // Converts between the two enum types by member name: if
                            // OverrideResult holds a member named Passed, ToString gives "Passed"
                            // and this yields AuthenticationResult.Passed. That name must exist in
                            // AuthenticationResult and overrideResult must be non-null, because
                            // this runs before the try and any exception reaches the caller.
                            StepResult = (AuthenticationResult)Enum.Parse(typeof(AuthenticationResult), overrideResult.OverrideResult.ToString()),
                            StepName = "Doc Auth.",
                        },
                    },
                    WorkFlowResult = (AuthenticationResult)Enum.Parse(typeof(AuthenticationResult), overrideResult.OverrideResult.ToString()),
                };
                try
                {
                    Guid? TenantId = TenantDetailsManager.TenantId;
                    // The flow id is the flow selected in FlowSettingsManager at call time, not a
                    // parameter, so changing the current flow changes which result is fetched.
                    Guid currentFlowId = FlowSettingsManager.CurrentFlowId;

                    httpClient.DefaultRequestHeaders.TryAddWithoutValidation("Ocp-Apim-Subscription-Key", "YOUR_SUBSCRIPTION_KEY");
                    httpClient.DefaultRequestHeaders.TryAddWithoutValidation("api-version", "v1");
                    // Route segments are unit, document and flow, in that order.
                    var getUserTask = httpClient.GetAsync(string.Format("{0}/api/v2/documents/flow/result/{1}/{2}/{3}", KeyStrings.MIDDLEWAREROUTE, unitId, documentId, currentFlowId));
                    var userGetResult = getUserTask.GetAwaiter().GetResult();
                    // Only an exact 200 is parsed; the server's result then replaces the local
                    // fallback entirely, including its step list.
                    if (userGetResult.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        var userStringReadTask = userGetResult.Content.ReadAsStringAsync().GetAwaiter();
                        // A body that fails to deserialize throws inside the try, so it too
                        // returns the override fallback.
                        var responseGetContext = JsonConvert.DeserializeObject<WorkFlowResultResponseModel>(userStringReadTask.GetResult());
                        return responseGetContext;
                    }
                    else
                    {
                        logger.Warn($"[FlowDocResult] [unitId: {unitId}] [documentId: {documentId}] There was an error while getting the information, status code: {userGetResult.StatusCode}. Reason: {userGetResult.RequestMessage}.");
                        dataDog.LogWarning($"[FlowDocResult] [unitId: {unitId}] [documentId: {documentId}] There was an error while getting the information, status code: {userGetResult.StatusCode}. Reason: {userGetResult.RequestMessage}.");
                        return overrideResultModel;
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    logger.Warn($"[FlowDocResult] [unitId: {unitId}] [documentId: {documentId}] There was an error while getting the information: {ex.Message}");
                    dataDog.LogWarning($"[FlowDocResult] There was an error while getting the information: {ex.Message}");
                    return overrideResultModel;
                }

            }
            else
            {
                return null;
            }

        }

        /// <summary>
        /// Trae los flujos que se pueden usar para esa unidad
        /// </summary>
        /// <param name="unitId"></param>
        /// <returns></returns>
        public List<FlowListResponseModel> GetFlowList(Guid unitId)
        {
            // Default list with one "Doc Auth" entry whose WorkflowId is Guid.Empty. It is
            // returned for an empty unitId, for any status other than 200 and on exceptions, so
            // none of those paths gives null.
            List<FlowListResponseModel> overrideResultModel = new List<FlowListResponseModel>
                {
                    new FlowListResponseModel
                    {
                        FlowName = "Doc Auth",
                        WorkflowId = Guid.Empty,
                    },
                };
            if (unitId != Guid.Empty)
            {
                try
                {
                    Guid? TenantId = TenantDetailsManager.TenantId;
                    httpClient.DefaultRequestHeaders.TryAddWithoutValidation("Ocp-Apim-Subscription-Key", "YOUR_SUBSCRIPTION_KEY");
                    httpClient.DefaultRequestHeaders.TryAddWithoutValidation("api-version", "v1");
                    // Unlike the other routes here, the tenant comes before the unit; a null
                    // TenantId leaves an empty segment, as in ".../flow/list//{unitId}".
                    var getUserTask = httpClient.GetAsync(string.Format("{0}/api/v2/documents/flow/list/{1}/{2}", KeyStrings.MIDDLEWAREROUTE, TenantId, unitId));
                    var userGetResult = getUserTask.GetAwaiter().GetResult();
                    if (userGetResult.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        var userStringReadTask = userGetResult.Content.ReadAsStringAsync().GetAwaiter();
                        var responseGetContext = JsonConvert.DeserializeObject<List<FlowListResponseModel>>(userStringReadTask.GetResult());
                        // On 200 the server's list is returned as parsed, without merging in the
                        // default "Doc Auth" entry.
                        return responseGetContext;
                    }
                    else
                    {
                        logger.Warn($"[GetFlowList] [unitId: {unitId}] There was an error while getting the information, status code: {userGetResult.StatusCode}. Reason: {userGetResult.RequestMessage}.");
                        dataDog.LogWarning($"[GetFlowList] [unitId: {unitId}] There was an error while getting the information, status code: {userGetResult.StatusCode}. Reason: {userGetResult.RequestMessage}.");
                        return overrideResultModel;
                    }
                }
                catch (Exception ex)
                {
                    // The NLog entry records only that an error happened; the exception message
                    // goes to Datadog alone.
                    logger.Warn($"[GetFlowList] [unitId: {unitId}] There was an error while getting the information");
                    dataDog.LogWarning($"[GetFlowList] [unitId: {unitId}] There was an error while getting the information: " + ex.Message);
                    return overrideResultModel;
                }
            }
            else
            {
                return overrideResultModel;
            }
        
        }
        /// <summary>
        /// Trae las alertas de todos los pasos del flujo
        /// </summary>
        /// <param name="documentId"></param>
        /// <returns></returns>
        public FlowAlertCardResponseModel GetAuthResultList(Guid documentId)
        {

            // Guid.Empty returns null without a request.
            if (documentId != Guid.Empty)
            {
                try
                {
                    Guid? TenantId = TenantDetailsManager.TenantId;
                    httpClient.DefaultRequestHeaders.TryAddWithoutValidation("Ocp-Apim-Subscription-Key", "YOUR_SUBSCRIPTION_KEY");
                    httpClient.DefaultRequestHeaders.TryAddWithoutValidation("api-version", "v1");
                    var unitKey = QUATAVOUtility.GetZENVILIXUnitKey();
                    // This route is keyed by the unit key from QUATAVOUtility, not by unitId, and it
                    // uses the v3 path.
                    var getUserTask = httpClient.GetAsync(string.Format("{0}/api/v3/documents/flow/attention/list/{1}/{2}", KeyStrings.MIDDLEWAREROUTE, documentId, unitKey));
                    var userGetResult = getUserTask.GetAwaiter().GetResult();
                    if (userGetResult.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        var userStringReadTask = userGetResult.Content.ReadAsStringAsync().GetAwaiter();
                        var responseGetContext = JsonConvert.DeserializeObject<FlowAlertCardResponseModel>(userStringReadTask.GetResult());
                        return responseGetContext;
                    }
                    else
                    {
                        // For a status other than 200, the caller gets one alert card rather than
                        // null. Its name carries the error text, its Source is "Authentication"
                        // and its result is Passed. An exception, by contrast, returns null.
                        var errorModel = new FlowAlertCardResponseModel()
                        {
                            AlertList = new List<AlertCardFlowResponseModel>()
                            {
                                new AlertCardFlowResponseModel()
                                {
                                    AlertResult = AuthenticationResult.Passed,
                                    AlertName = "There was an error while getting the information.",
                                    Source = "Authentication",
                                },
                            },
                        };
                        logger.Warn($"[GetAuthResultList] [documentId: {documentId}] There was an error while getting the information, status code: {userGetResult.StatusCode}. Reason: {userGetResult.RequestMessage}.");
                        dataDog.LogWarning($"[GetAuthResultList] [documentId: {documentId}] There was an error while getting the information, status code: {userGetResult.StatusCode}. Reason: {userGetResult.RequestMessage}.");
                        return errorModel;
                    }
                }
                catch (Exception ex)
                {
                    logger.Warn($"[GetAuthResultList] [documentId: {documentId}] There was an error while getting the information: " + ex.Message);
                    dataDog.LogWarning($"[GetAuthResultList] [documentId: {documentId}] There was an error while getting the information: " + ex.Message);
                    Console.WriteLine(ex.Message);
                    // Transport and parse failures return null here, unlike the status-failure
                    // path above.
                    return null;
                }
            }
            else
            {
                return null;
            }
            
        }

        /// <summary>
        /// Trae el resultado de las consultas a Dmv
        /// </summary>
        /// <param name="documentId"></param>
        /// <returns></returns>
        public List<DMVModel> GetDmvResultsFlow(Guid documentId)
        {
            // Guid.Empty returns null without a request.
            if (documentId != Guid.Empty)
            {
                try
                {
                    Guid? TenantId = TenantDetailsManager.TenantId;
                    httpClient.DefaultRequestHeaders.TryAddWithoutValidation("Ocp-Apim-Subscription-Key", "YOUR_SUBSCRIPTION_KEY");
                    httpClient.DefaultRequestHeaders.TryAddWithoutValidation("api-version", "v1");
                    // Keyed by document and unit key like GetAuthResultList, but on the v2 path.
                    var unitKey = QUATAVOUtility.GetZENVILIXUnitKey();
                    var getUserTask = httpClient.GetAsync(string.Format("{0}/api/v2/documents/flow/dmv/{1}/{2}", KeyStrings.MIDDLEWAREROUTE, documentId, unitKey));
                    var userGetResult = getUserTask.GetAwaiter().GetResult();
                    // Any 2xx status counts here, whereas the other methods in this class accept
                    // only an exact 200.
                    if (userGetResult.IsSuccessStatusCode)
                    {
                        var userStringReadTask = userGetResult.Content.ReadAsStringAsync().GetAwaiter();

                        // The inner try separates a malformed body from transport errors: a
                        // deserialization failure prints its message and returns null, without
                        // logging to NLog or Datadog.
                        try
                        {
                            var responseGetContext = JsonConvert.DeserializeObject<List<DMVModel>>(userStringReadTask.GetResult());
                            return responseGetContext;
                        }
                        catch (Exception e) 
                        {
                            Console.WriteLine(e.Message);
                            return null;
                        }
                    }
                    else
                    {
                        // On failure the server's response body is logged as the reason, so the
                        // server's own error text appears in both logs.
                        var userStringReadTask = userGetResult.Content.ReadAsStringAsync().GetAwaiter();
                        string responseGetContext = userStringReadTask.GetResult();
                        logger.Warn($"[GetDmvResultsFlow] [documentId: {documentId}] There was an error while getting the information, status code: {userGetResult.StatusCode}. Reason: {responseGetContext}.");
                        dataDog.LogWarning($"[GetDmvResultsFlow] [documentId: {documentId}] There was an error while getting the information, status code: {userGetResult.StatusCode}. Reason: {responseGetContext}.");
                        return null;
                    }
                }
                catch (Exception ex)
                {
                    // Only Datadog records transport failures here; NLog is not written.
                    dataDog.LogWarning($"[GetDmvResultsFlow] [documentId: {documentId}] There was an error while getting the information: " + ex.Message);
                    Console.WriteLine(ex.Message);
                    return null;
                }
            }
            else
            {
                // Guid.Empty gives null, the same value as every failure path in this method.
                return null;
            }
        }
    }
}
