/*
 * Checks that five points bank operations the adapter does not support each come back with the
 * NOT_IMPLEMENTED status instead of throwing.
 */
using System;
using BraviRen;
using MarsFramework;
using MarsFramework.Entities;
using MarsFramework.Interfaces;
using Obvifen.MMS.Entities;
using Obvifen.MMS.Entities.Core;
using Obvifen.MMS.Entities.Performance;
using Xunit;

namespace BraviRen.Tests
{
    public class UnsupportedOperationsTests
    {
        [Fact]
        public void IssueReverseHistoryHoldAndStatusCheckAnswerNotImplemented()
        {
            IPointsBankImpl bank = new BraviRenPointBankService();
            // The request carries no method data, so the answer must not depend on request
            // content.
            ImplementationDataObject data = new ImplementationDataObject
            {
                appData = new ApplicationData(),
                iEvent = new MMSEvent { EventID = Guid.NewGuid(), TransactionID = Guid.NewGuid(), ClientName = "tests" }
            };

            ServiceStatus[] statuses =
            {
                bank.IssuePoints(data).status,
                bank.ReversePoints(data).status,
                bank.TransactionHistory(data).status,
                bank.HoldPoints(data).status,
                bank.ServiceStatusCheck(data).status
            };

            // The constant splits on '|' into the code, the detailed message and the status
            // message, which the loop checks as parts 0, 1 and 2 against the status fields.
            string[] notImplemented = ErrorFields.NOT_IMPLEMENTED.Split('|');
            foreach (ServiceStatus status in statuses)
            {
                Assert.Equal(int.Parse(notImplemented[0]), status.StatusCode);
                Assert.Equal(notImplemented[2], status.StatusMessage);
                Assert.Equal(new[] { notImplemented[1] }, status.DetailedMessage);
            }
        }
    }
}
