// Starts the stand-in for the provider's award service at the address in App.config and runs
// until the process is stopped.
using System;
using System.ServiceModel;
using System.Threading;

namespace AwardService
{
    public static class Program
    {
        public static void Main()
        {
            using (ServiceHost host = new ServiceHost(new AwardConnectionService()))
            {
                host.Open();
                Console.WriteLine("Award service stand-in listening on {0}; stop it with Ctrl+C.", host.Description.Endpoints[0].Address);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
