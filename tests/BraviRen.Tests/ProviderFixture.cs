/*
 * Hosts the award service in process for the provider tests and builds the request objects those
 * tests send to the adapter. xUnit creates one ProviderFixture for the "Provider" collection, so
 * the host opens once and closes once every class in that collection has finished. One service
 * object serves the whole run, so changes such as a redemption stay visible to later tests. The
 * static builders only assemble data and do not touch the host.
 */
using System;
using System.Collections.ObjectModel;
using System.ServiceModel;
using AwardService;
using MarsFramework.Entities;
using Obvifen.MMS.Entities;
using Obvifen.MMS.Entities.Participant;
using Obvifen.MMS.Entities.Payment;
using Obvifen.MMS.Entities.Performance;
using Obvifen.MMS.Entities.PointsBank;
using Xunit;

namespace BraviRen.Tests
{
    /// <summary>Hosts the award service stand-in at the address in App.config while the provider tests run.</summary>
    public sealed class ProviderFixture : IDisposable
    {
        /// <summary>
        /// Passing this single instance to ServiceHost makes every call share it, and with it any
        /// balances it keeps.
        /// </summary>
        private readonly AwardConnectionService service = new AwardConnectionService();

        public ProviderFixture()
        {
            // Opening in the constructor means the endpoint already listens when the first test
            // makes a call.
            Start();
        }

        public ServiceHost Host { get; private set; }

        public void Start()
        {
            Host = new ServiceHost(service);
            Host.Open();
        }

        public void Dispose()
        {
            Host.Close();
        }

        /// <summary>The call data the platform hands the adapter.</summary>
        public static ImplementationDataObject Call(object methodData, string programId = "PRG100")
        {
            // Every call carries the same store details and, unless a test passes one, program
            // PRG100.
            ApplicationData appData = new ApplicationData();
            appData.Attributes["ProgramId"] = programId;
            appData.Attributes["StoreName"] = "Test Store";
            appData.Attributes["StoreCode"] = "TS01";
            // Fresh event and transaction ids on each call keep requests apart from one another.
            return new ImplementationDataObject
            {
                MethodData = methodData,
                appData = appData,
                iEvent = new MMSEvent { EventID = Guid.NewGuid(), TransactionID = Guid.NewGuid(), ClientName = "tests", StartDateTime = DateTime.Now }
            };
        }

        public static RedeemPointsSearchOptions Redemption(string login, int points, string quantity = "1")
        {
            Item item = new Item
            {
                itemInformation = new ItemInformation { orderItemLineNumber = "1", quantity = quantity },
                catalogInformation = new CatalogInformation { catalogItemNumber = "GC-25", catalogItemDescription = "Gift card" },
                shipToInformation = new ParticipantDemographics
                {
                    emailAddress = login + "@example.com",
                    contactName = new ContactName { firstName = "Ship", lastName = "To" },
                    addresses = new Collection<Address> { new Address { addressLine1 = "1 Ship Lane", city = "Springfield", stateProvince = "IL", postalCode = "62701", countryCode = "US" } },
                    contactNumbers = new Collection<ContactNumber> { new ContactNumber { phoneType = PhoneType.Primary, phoneNumber = "555-0199" } }
                }
            };
            // The invoice id takes a new Guid in "N" form (32 hex digits) on each call, so
            // repeated redemptions get different invoices.
            return new RedeemPointsSearchOptions
            {
                participantIdentity = new ParticipantIdentity { accountIdentifier = login },
                redemptionDetails = new RedemptionDetails
                {
                    redemptionInformation = new RedemptionInformation { pointAmount = points, invoiceId = "INV-" + Guid.NewGuid().ToString("N") },
                    orderInformation = new OrderInformation { currentOrderId = "ORD-1" },
                    items = new Collection<Item> { item }
                }
            };
        }

        public static AdjustmentInformation Adjustment(string reference, int points)
        {
            // originalTransactionReferenceCode ties the cancel or return to an earlier redemption,
            // such as the reference a redeem call returned.
            return new AdjustmentInformation { pointAmount = points, invoiceId = "INV-ADJ", originalTransactionReferenceCode = reference };
        }

        public static Collection<Item> AdjustedItems()
        {
            // Line number "1" matches the single line that Redemption builds.
            return new Collection<Item> { new Item { itemInformation = new ItemInformation { orderItemLineNumber = "1", quantity = "1" } } };
        }
    }

    /// <summary>
    /// xUnit runs the tests of one collection one after another, so classes marked "Provider" share
    /// the fixture without calling the service at the same time.
    /// </summary>
    [CollectionDefinition("Provider")]
    public class ProviderCollection : ICollectionFixture<ProviderFixture>
    {
    }
}
