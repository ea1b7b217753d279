// A plain stand-in for the loyalty platform's entity classes. Only the members the adapter reads
// or writes are here; every class is public with a parameterless constructor, so a host can read
// one from XML with XmlSerializer.
using System.Collections.ObjectModel;

namespace Obvifen.MMS.Entities.Core
{
    public class ServiceStatus
    {
        public int StatusCode { get; set; }
        public string StatusMessage { get; set; }
        public string DisplayMessage { get; set; }
        public Collection<string> DetailedMessage { get; set; }
    }
}

namespace Obvifen.MMS.Entities.Participant
{
    public enum PhoneType
    {
        Primary
    }

    public class ParticipantIdentity
    {
        public string accountIdentifier { get; set; }
    }

    public class ParticipantPointBalance
    {
        public string pointBalance { get; set; }
        public string pointCurrency { get; set; }
    }

    public class ParticipantConfigurations
    {
        public string accountName { get; set; }
        public bool allowRedemption { get; set; }
    }

    public class ContactName
    {
        public string firstName { get; set; }
        public string lastName { get; set; }
    }

    public class ContactNumber
    {
        public PhoneType phoneType { get; set; }
        public string phoneNumber { get; set; }
    }

    public class Address
    {
        public string addressLine1 { get; set; }
        public string addressLine2 { get; set; }
        public string city { get; set; }
        public string stateProvince { get; set; }
        public string postalCode { get; set; }
        public string countryCode { get; set; }
        public string companyName { get; set; }
    }

    public class ParticipantDemographics
    {
        public string emailAddress { get; set; }
        public ContactName contactName { get; set; }
        public Collection<ContactNumber> contactNumbers { get; set; }
        public Collection<Address> addresses { get; set; }
    }

    public class IndividualInformation
    {
        public ParticipantDemographics contactInformation { get; set; }
    }

    public class Participant
    {
        public ParticipantIdentity participantIdentity { get; set; }
        public ParticipantPointBalance pointBalance { get; set; }
        public ParticipantConfigurations participantConfigurations { get; set; }
        public IndividualInformation contactInformation { get; set; }
    }
}

namespace Obvifen.MMS.Entities.Payment
{
    using Obvifen.MMS.Entities.Participant;

    public class TransactionInformation
    {
        public string transactionReferenceCode { get; set; }
    }

    public class OrderInformation
    {
        public string originalOrderId { get; set; }
        public string currentOrderId { get; set; }
    }

    public class RedemptionInformation
    {
        public decimal pointAmount { get; set; }
        public string invoiceId { get; set; }
    }

    /// <summary>What a cancel or a return gives back: the amount, its invoice and the original reference.</summary>
    public class AdjustmentInformation
    {
        public decimal pointAmount { get; set; }
        public string invoiceId { get; set; }
        public string originalTransactionReferenceCode { get; set; }
    }

    public class ItemInformation
    {
        public string orderItemLineNumber { get; set; }
        public string quantity { get; set; }
    }

    public class CatalogInformation
    {
        public string catalogItemNumber { get; set; }
        public string catalogItemDescription { get; set; }
    }

    public class Item
    {
        public ItemInformation itemInformation { get; set; }
        public CatalogInformation catalogInformation { get; set; }
        public ParticipantDemographics shipToInformation { get; set; }
    }

    public class RedemptionDetails
    {
        public RedemptionInformation redemptionInformation { get; set; }
        public OrderInformation orderInformation { get; set; }
        public Collection<Item> items { get; set; }
    }

    public class CancelDetails
    {
        public AdjustmentInformation cancelInformation { get; set; }
        public OrderInformation cancelOrderInformation { get; set; }
        public Collection<Item> items { get; set; }
    }

    public class ReturnDetails
    {
        public AdjustmentInformation returnInformation { get; set; }
        public OrderInformation returnOrderInformation { get; set; }
        public Collection<Item> items { get; set; }
    }
}

namespace Obvifen.MMS.Entities.PointsBank
{
    using Obvifen.MMS.Entities.Core;
    using Obvifen.MMS.Entities.Participant;
    using Obvifen.MMS.Entities.Payment;

    public abstract class SearchResult
    {
        public ServiceStatus status { get; set; }
    }

    public class AccountInfoSearchResult : SearchResult
    {
        public Participant participant { get; set; }
    }

    public class DemographicsSearchResult : SearchResult
    {
        public Participant participant { get; set; }
    }

    public class PointBalanceSearchResult : SearchResult
    {
        public Participant participant { get; set; }
    }

    public class RedeemPointsSearchResult : SearchResult
    {
        public RedemptionDetails redemptionDetails { get; set; }
        public TransactionInformation transactionInformation { get; set; }
    }

    public class CancelPointsSearchResult : SearchResult
    {
        public TransactionInformation transactionInformation { get; set; }
    }

    public class ReturnPointsSearchResult : SearchResult
    {
        public ReturnDetails returnDetails { get; set; }
        public TransactionInformation transactionInformation { get; set; }
    }

    public class IssuePointsSearchResult : SearchResult { }
    public class ReversePointsSearchResult : SearchResult { }
    public class TransactionSearchResult : SearchResult { }
    public class HoldPointsSearchResult : SearchResult { }
    public class ServiceStausSearchResult : SearchResult { }

    public class RedeemPointsSearchOptions
    {
        public ParticipantIdentity participantIdentity { get; set; }
        public RedemptionDetails redemptionDetails { get; set; }
    }

    public class CancelPointsSearchOptions
    {
        public ParticipantIdentity participantIdentity { get; set; }
        public CancelDetails cancelDetails { get; set; }
    }

    public class ReturnPointsSearchOptions
    {
        public ParticipantIdentity participantIdentity { get; set; }
        public ReturnDetails returnDetails { get; set; }
    }

    public class IssuePointsSearchOptions { }
    public class ReversePointsSearchOptions { }
    public class TransactionSearchOptions { }
    public class HoldPointsSearchOptions { }
    public class ServiceStatusCheckSearchOptions { }
}
