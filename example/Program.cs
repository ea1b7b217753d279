// Does the platform's part for one call: reads the request, hands it to the adapter through
// IPointsBankImpl and prints the result as XML.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Xml.Serialization;
using BraviRen;
using MarsFramework.Entities;
using MarsFramework.Interfaces;
using Obvifen.MMS.Entities;
using Obvifen.MMS.Entities.Participant;
using Obvifen.MMS.Entities.Performance;
using Obvifen.MMS.Entities.PointsBank;

namespace Example
{
    public static class Program
    {
        private static readonly Dictionary<string, Type> RequestTypes = new Dictionary<string, Type>
        {
            { "AccountInfo", typeof(ParticipantIdentity) },
            { "Demographics", typeof(ParticipantIdentity) },
            { "PointBalance", typeof(ParticipantIdentity) },
            { "RedeemPoints", typeof(RedeemPointsSearchOptions) },
            { "CancelPoints", typeof(CancelPointsSearchOptions) },
            { "ReturnPoints", typeof(ReturnPointsSearchOptions) },
            { "IssuePoints", typeof(IssuePointsSearchOptions) },
            { "ReversePoints", typeof(ReversePointsSearchOptions) },
            { "TransactionHistory", typeof(TransactionSearchOptions) },
            { "HoldPoints", typeof(HoldPointsSearchOptions) },
            { "ServiceStatusCheck", typeof(ServiceStatusCheckSearchOptions) }
        };

        public static int Main(string[] args)
        {
            Type requestType;
            // Operation names are matched case-sensitively by the dictionary's default comparer,
            // so "pointbalance" is refused. A wrong argument count or an unknown name prints the
            // usage line and exits with 2 before any file is read.
            if (args.Length != 2 || !RequestTypes.TryGetValue(args[0], out requestType))
            {
                Console.Error.WriteLine("usage: Example.exe <{0}> <request.xml>", string.Join("|", RequestTypes.Keys));
                return 2;
            }

            ImplementationDataObject data = new ImplementationDataObject();
            using (StreamReader reader = new StreamReader(args[1]))
            {
                // The request file's root element must be the one XmlSerializer expects for the
                // chosen type, or Deserialize throws.
                data.MethodData = new XmlSerializer(requestType).Deserialize(reader);
            }
            data.appData = new ApplicationData();
            // Only these three settings are copied into the call's attributes; a setting missing
            // from App.config is stored as null.
            foreach (string code in new[] { "ProgramId", "StoreName", "StoreCode" })
            {
                data.appData.Attributes[code] = ConfigurationManager.AppSettings[code];
            }
            // New GUIDs on every run keep each run's event and transaction apart.
            data.iEvent = new MMSEvent { EventID = Guid.NewGuid(), TransactionID = Guid.NewGuid(), ClientName = "Example", StartDateTime = DateTime.Now };

            object result;
            using (BraviRenPointBankService service = new BraviRenPointBankService())
            {
                // The reflected method belongs to the interface, so Invoke reaches the service's
                // implementation even when it is written as an explicit interface member.
                IPointsBankImpl bank = service;
                result = typeof(IPointsBankImpl).GetMethod(args[0]).Invoke(bank, new object[] { data });
            }

            // The runtime type is used so that the fields of the specific result class are
            // written. The exit code is 0 even when the result's status reports a failure.
            new XmlSerializer(result.GetType()).Serialize(Console.Out, result);
            Console.WriteLine();
            return 0;
        }
    }
}
