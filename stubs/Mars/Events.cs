// A plain stand-in for the loyalty platform's performance events: the event a host hands to a
// plug-in and the child events the plug-in times its provider calls with.
using System;

namespace Obvifen.MMS.Entities.Performance.Interfaces
{
    public interface IEvent
    {
        Guid EventID { get; set; }
        IEvent ParentEvent { get; set; }
        Guid TransactionID { get; set; }
        int ServiceID { get; set; }
        string ClientName { get; set; }
        DateTime StartDateTime { get; set; }
        DateTime? EndDateTime { get; set; }
        Mode Mode { get; set; }
    }
}

namespace Obvifen.MMS.Entities.Performance
{
    using Obvifen.MMS.Entities.Performance.Interfaces;

    public enum Mode
    {
        Attempted,
        Success,
        Failure
    }

    public class MMSEvent : IEvent
    {
        public Guid EventID { get; set; }
        public IEvent ParentEvent { get; set; }
        public Guid TransactionID { get; set; }
        public int ServiceID { get; set; }
        public string ClientName { get; set; }
        public DateTime StartDateTime { get; set; }
        public DateTime? EndDateTime { get; set; }
        public Mode Mode { get; set; }
    }
}
