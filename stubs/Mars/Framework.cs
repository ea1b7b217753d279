// A plain stand-in for the loyalty platform's libraries: the plug-in interface, the data a host
// hands to it, the status messages, the event and log service and the password decryption. Only
// the members the adapter uses are here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Xml.Serialization;
using Obvifen.MMS.Entities;
using Obvifen.MMS.Entities.Performance;
using Obvifen.MMS.Entities.Performance.Interfaces;
using Obvifen.MMS.Entities.PointsBank;

namespace MarsFramework.Interfaces
{
    using MarsFramework.Entities;

    /// <summary>What the platform calls on a points-bank plug-in.</summary>
    public interface IPointsBankImpl
    {
        AccountInfoSearchResult AccountInfo(ImplementationDataObject data);
        CancelPointsSearchResult CancelPoints(ImplementationDataObject data);
        DemographicsSearchResult Demographics(ImplementationDataObject data);
        IssuePointsSearchResult IssuePoints(ImplementationDataObject data);
        PointBalanceSearchResult PointBalance(ImplementationDataObject data);
        RedeemPointsSearchResult RedeemPoints(ImplementationDataObject data);
        ReturnPointsSearchResult ReturnPoints(ImplementationDataObject data);
        ReversePointsSearchResult ReversePoints(ImplementationDataObject data);
        TransactionSearchResult TransactionHistory(ImplementationDataObject data);
        HoldPointsSearchResult HoldPoints(ImplementationDataObject data);
        ServiceStausSearchResult ServiceStatusCheck(ImplementationDataObject data);
    }
}

namespace MarsFramework.Entities
{
    /// <summary>One call's input: the operation's own data, the application data and the event.</summary>
    public class ImplementationDataObject
    {
        public object MethodData { get; set; }
        public ApplicationData appData { get; set; }
        public IEvent iEvent { get; set; }
    }
}

namespace Obvifen.MMS.Entities
{
    /// <summary>The host's settings for a call, looked up by attribute code.</summary>
    public class ApplicationData
    {
        public Dictionary<string, string> Attributes { get; } = new Dictionary<string, string>();

        public string GetAttributeValueByCd(string code)
        {
            string value;
            return Attributes.TryGetValue(code, out value) ? value : null;
        }
    }
}

namespace MarsFramework
{
    /// <summary>Status messages, each "code|detail|status".</summary>
    public static class ErrorFields
    {
        public const string SUCCESS = "100|The request completed successfully.|Success";
        public const string FAILOVER_SUCCESS = "200|The request completed on the failover path.|Failover Success";
        public const string PARTICIPANT_ERROR = "410|The participant was not found or may not take part.|Participant Error";
        public const string PAYMENT_POINTS_ERROR = "420|The participant has too few points.|Payment Points Error";
        public const string PAYMENT_ERROR = "430|The payment could not be processed.|Payment Error";
        public const string PROCESS_FAILURE = "500|{ExternalServiceCallName} call failed with error {ErrorCode}: {ErrorDescription}|Process Failure";
        public const string NOT_IMPLEMENTED = "501|The operation is not implemented.|Not Implemented";
        public const string SUBSYTEM_EXCEPTION = "503|The external service could not be reached.|Subsystem Exception";
        public const string TIMEOUT = "504|The external service did not answer in time.|Timeout";
        public const string UNKNOWN_ERROR = "599|The external service reported an unknown error.|Unknown Error";
    }
}

namespace MarsFramework.Helpers
{
    public enum Severity
    {
        Information,
        Error
    }

    /// <summary>Writes each log entry and event as one line to the standard error stream.</summary>
    public static class EventServiceHelper
    {
        private static readonly List<string> serviceCodes = new List<string>();

        public static int GetServiceIdFromServiceCode(string serviceCode)
        {
            lock (serviceCodes)
            {
                if (!serviceCodes.Contains(serviceCode))
                {
                    serviceCodes.Add(serviceCode);
                }
                return serviceCodes.IndexOf(serviceCode) + 1;
            }
        }

        public static void CreateEvent(MMSEvent marsEvent)
        {
            string parent = marsEvent.ParentEvent == null ? "-" : marsEvent.ParentEvent.EventID.ToString();
            string duration = marsEvent.EndDateTime.HasValue ? ((int)(marsEvent.EndDateTime.Value - marsEvent.StartDateTime).TotalMilliseconds) + " ms" : "-";
            Console.Error.WriteLine("EVENT {0} {1} service={2} ({3}) transaction={4} parent={5} client={6} duration={7}",
                marsEvent.EventID, marsEvent.Mode, marsEvent.ServiceID, serviceCodes[marsEvent.ServiceID - 1],
                marsEvent.TransactionID, parent, marsEvent.ClientName, duration);
        }

        public static void MakeLogEntry(string message, IEvent marsEvent, Exception exception, string applicationName, Severity severity)
        {
            Write(severity, marsEvent, applicationName, message, exception.GetType().FullName + ": " + exception.Message);
        }

        public static void MakeLogEntry(string message, IEvent marsEvent, string applicationName, object data, Severity severity)
        {
            string text = data as string;
            if (text == null && data != null)
            {
                StringWriter writer = new StringWriter();
                new XmlSerializer(data.GetType()).Serialize(writer, data);
                text = writer.ToString();
            }
            Write(severity, marsEvent, applicationName, message, text);
        }

        private static void Write(Severity severity, IEvent marsEvent, string applicationName, string message, string detail)
        {
            string eventId = marsEvent == null ? "-" : marsEvent.EventID.ToString();
            string oneLine = string.Concat((detail ?? string.Empty).Split('\r', '\n').Select(line => line.Trim()));
            Console.Error.WriteLine("LOG {0} {1} event={2} app={3}: {4} {5}", DateTime.Now.ToString("o"), severity, eventId, applicationName, message, oneLine);
        }
    }
}

namespace MarsFramework.Cryptography
{
    /// <summary>AES-256-CBC with PKCS7 padding under this stand-in's own key and IV.</summary>
    public static class AESEncryptionDecryption
    {
        private static readonly byte[] Key = Hex("5b0c7e1f3a9d4c2e8f6a1b7d3e5c9a0f2d4b6e8a1c3f5d7b9e0a2c4e6f8b1d3a");
        private static readonly byte[] IV = Hex("a1b2c3d4e5f60718293a4b5c6d7e8f90");

        public static string DecryptStringFromBytes_Aes(byte[] cipherText)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = Key;
                aes.IV = IV;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                using (StreamReader reader = new StreamReader(new CryptoStream(new MemoryStream(cipherText), decryptor, CryptoStreamMode.Read)))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        private static byte[] Hex(string hex)
        {
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }
            return bytes;
        }
    }
}
