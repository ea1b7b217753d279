/*
 * Counts the client channels that have sent a request and are not closed yet. It is a WCF endpoint
 * behavior built from configuration through CreateBehavior. ApplyClientBehavior installs it as a
 * message inspector. BeforeSendRequest records the channel in a set shared by every instance and
 * thread, and the channel's Closed event removes it again, so every access to the set takes its
 * lock.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace BraviRen.Tests
{
    /// <summary>Keeps the adapter's client channels that sent a request and are not closed yet; App.config adds it to the client endpoint.</summary>
    public sealed class OpenChannels : BehaviorExtensionElement, IEndpointBehavior, IClientMessageInspector
    {
        private static readonly HashSet<IClientChannel> open = new HashSet<IClientChannel>();

        public static int Count
        {
            get { lock (open) return open.Count; }
        }

        public override Type BehaviorType => typeof(OpenChannels);

        protected override object CreateBehavior() => new OpenChannels();

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime) => clientRuntime.MessageInspectors.Add(this);

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            lock (open)
            {
                // Add is false for a channel already seen, so each channel gets one Closed handler
                // however many requests it sends.
                if (open.Add(channel))
                {
                    channel.Closed += (sender, e) => { lock (open) open.Remove(channel); };
                }
            }
            return null;
        }

        public void AfterReceiveReply(ref Message reply, object correlationState) { }

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher) { }

        public void Validate(ServiceEndpoint endpoint) { }
    }
}
