/*
 * Sends a ping to the server's ping web service through a client proxy with MTOM required. It
 * reports success as result code 0 whenever the call returns without throwing. The proxy is built
 * once in the constructor, and Url and CommTimeoutSecs read and write that same proxy, converting
 * between seconds and the proxy's millisecond Timeout.
 */
using System;
using System.Threading;
using System.Xml;
using Galtarix.DES.Input.Common.Messaging.Protocol;
using Galtarix.DES.Input.Common.PingService;

namespace Galtarix.DES.Input.Common.Messaging.WebServices
{
    public class PingWSRequestSender : BaseWSRequestSender
    {
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(PingWSRequestSender));

        // path after the last / of the URL
        private const String PingServicePath = "PingService";

        private PingServiceWse pingService;

        public PingWSRequestSender()
        {
            pingService = new PingServiceWse();
            pingService.RequireMtom = true;
        }

        /// <summary>
        /// The request is not read: the call sends an empty object, any return counts as success,
        /// and RetryOk is left null.
        /// </summary>
        protected override MfpServerResponse InvokeWebService(MfpRequest request)
        {
            XmlNode[] response = (XmlNode[])pingService.ping(new Object());
            logger.Debug("Response result  = " + response);
            var lResponse = new MfpServerResponse();
            lResponse.ResultCode = 0;
            lResponse.RetryOk = null;
            return lResponse;
        }

        protected override String GetServicePath()
        {
            return PingServicePath;
        }

        protected override String Url
        {
            get
            {
                return pingService.Url;
            }
            set
            {
                pingService.Url = value;
            }
        }

        protected override int CommTimeoutSecs
        {
            get
            {
                // Integer division truncates, so a Timeout of 2500 ms reads back as 2 seconds.
                return pingService.Timeout / 1000;
            }
            set
            {
                pingService.Timeout = value * 1000;
            }
        }

    }
}
