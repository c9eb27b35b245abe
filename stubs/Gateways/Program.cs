// Stand-in: one console program that serves, on this machine, every network host that the
// processors talk to. Each service is a file of its own here and adds its routes in Main.
// Certificates for the https hosts come from the machine setup (.ci/setup).
using System;
using System.Threading;

namespace Gateways
{
    static class Program
    {
        static void Main(string[] args)
        {
            RenvitixGateway.Register();
            FullsteamPayApi.Register();
            PCChargeEngine.Register();
            OpenEdgeGateway.Register();
            FirstAmericanGateway.Register();
            CayanDevice.Register();
            CayanServices.Register();
            HttpHost.StartAll();
            Console.WriteLine("Gateways: serving");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
