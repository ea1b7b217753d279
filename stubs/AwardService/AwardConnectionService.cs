// A working stand-in for the provider's award service. It serves the adapter's own
// IMIWebServiceAwardConnectionSoap contract from participants read from a data file, keeps
// balances and orders in memory for the life of the process, and answers refusals with the
// provider's response codes.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.ServiceModel;
using System.Xml.Serialization;
using BraviRen;

namespace AwardService
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class AwardConnectionService : IMIWebServiceAwardConnectionSoap
    {
        private const string Namespace = "http://ws.rewardsvc.example/AwardConnectionGeneric";

        private readonly Dictionary<string, UserProfileResponseDTO> participants = new Dictionary<string, UserProfileResponseDTO>();
        private readonly Dictionary<string, Order> orders = new Dictionary<string, Order>();
        private readonly string userName = ConfigurationManager.AppSettings["AwardService.UserName"];
        private readonly string password = ConfigurationManager.AppSettings["AwardService.Password"];
        private readonly string programId = ConfigurationManager.AppSettings["AwardService.ProgramID"];
        private readonly decimal pointDollarRate = decimal.Parse(ConfigurationManager.AppSettings["AwardService.PointDollarRate"], CultureInfo.InvariantCulture);
        private int lastId;

        private class Order
        {
            public ClientOrderDTO ClientOrder;
            public ClientOrderLineItemDTOCollection Lines;
            public int PointsLeft;
        }

        /// <summary>Reads the participants from the data file that the AwardService.Participants setting names.</summary>
        public AwardConnectionService()
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["AwardService.Participants"]);
            XmlSerializer serializer = new XmlSerializer(typeof(List<UserProfileResponseDTO>), new XmlRootAttribute("Participants") { Namespace = Namespace });
            using (StreamReader reader = new StreamReader(file))
            {
                foreach (UserProfileResponseDTO participant in (List<UserProfileResponseDTO>)serializer.Deserialize(reader))
                {
                    participants.Add(participant.UserLogin, participant);
                }
            }
        }

        public GetUserProfileResponse GetUserProfile(GetUserProfileRequest request)
        {
            UserProfileRequestDTO profileRequest = request.RequestObject;
            UserProfileResponseDTO participant = null;
            ResponseDTO refusal = Check(profileRequest.authObj, profileRequest.programID, profileRequest.userLogin, ref participant);
            if (refusal != null)
            {
                return new GetUserProfileResponse(new UserProfileResponseDTO { ResponseObject = refusal });
            }

            participant.ResponseObject = Answer("0", "Success");
            participant.PointDollarValue = participant.PointBalance * pointDollarRate;
            return new GetUserProfileResponse(participant);
        }

        /// <summary>Takes the order's points off the balance and keeps the order under a new MIOrderID.</summary>
        public ProcessOrderResponse ProcessOrder(ProcessOrderRequest request)
        {
            ClientOrderDTO clientOrder = request.RequestObject.clientOrder;
            UserProfileResponseDTO participant = null;
            ResponseDTO refusal = Check(request.RequestObject.authObj, clientOrder.ProgramID, clientOrder.UserLogin, ref participant);
            if (refusal == null && !participant.AllowRedeem)
            {
                refusal = Answer("07", "The participant is not allowed to redeem.");
            }
            if (refusal == null && participant.PointBalance < clientOrder.OrderTotalPoints)
            {
                refusal = Answer("02", "The participant has too few points for this order.");
            }
            if (refusal != null)
            {
                return new ProcessOrderResponse(new ProcessOrderResponseDTO { ResponseObject = refusal });
            }

            participant.PointBalance -= clientOrder.OrderTotalPoints;
            string orderId = NewId("MIO");
            orders.Add(orderId, new Order { ClientOrder = clientOrder, Lines = request.RequestObject.ClientOrderLineItems, PointsLeft = clientOrder.OrderTotalPoints });
            return new ProcessOrderResponse(new ProcessOrderResponseDTO { ResponseObject = Answer("0", "Success"), MIOrderID = orderId });
        }

        /// <summary>Gives points of a kept order back to its participant, never more than the order has left.</summary>
        public AdjustOrderResponse AdjustOrder(AdjustOrderRequest request)
        {
            AdjustOrderDTO adjustOrder = request.RequestObject.adjustOrder;
            Order order = null;
            ResponseDTO refusal = Check(request.RequestObject.authObj, adjustOrder.ProgramID);
            if (refusal == null && !orders.TryGetValue(adjustOrder.MIOrderID ?? string.Empty, out order))
            {
                refusal = Answer("03", "No order has that MIOrderID.");
            }
            if (refusal == null && adjustOrder.OrderTotalAdjustPoints > order.PointsLeft)
            {
                refusal = Answer("05", "The adjustment is more than the order has left.");
            }
            if (refusal != null)
            {
                return new AdjustOrderResponse(new AdjustOrderResponseDTO { ResponseObject = refusal });
            }

            order.PointsLeft -= adjustOrder.OrderTotalAdjustPoints;
            participants[order.ClientOrder.UserLogin].PointBalance += adjustOrder.OrderTotalAdjustPoints;
            return new AdjustOrderResponse(new AdjustOrderResponseDTO { ResponseObject = Answer("0", "Success"), MITransactionID = NewId("MIT") });
        }

        private ResponseDTO Check(AuthenticationObject authObj, string requestProgramId, string userLogin, ref UserProfileResponseDTO participant)
        {
            ResponseDTO refusal = Check(authObj, requestProgramId);
            if (refusal == null && !participants.TryGetValue(userLogin ?? string.Empty, out participant))
            {
                refusal = Answer("01", "Unknown user login.");
            }
            return refusal;
        }

        private ResponseDTO Check(AuthenticationObject authObj, string requestProgramId)
        {
            if (authObj == null || authObj.UserName != userName || authObj.Password != password)
            {
                return Answer("10", "Authentication failed.");
            }
            if (requestProgramId != programId)
            {
                return Answer("11", "Unknown program.");
            }
            return null;
        }

        private static ResponseDTO Answer(string code, string description)
        {
            return new ResponseDTO { ResponseCode = code, ResponseDescription = description };
        }

        private string NewId(string prefix)
        {
            lastId++;
            return prefix + lastId.ToString("D6", CultureInfo.InvariantCulture);
        }
    }
}
