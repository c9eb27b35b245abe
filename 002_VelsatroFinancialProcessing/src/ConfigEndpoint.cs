using System;
using System.Configuration;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;

namespace Velsatro.Financial.Processing
{
    /// <summary>
    /// A client endpoint of the application's config file (system.serviceModel/client), read from the
    /// file itself, as the generated service clients name it: on Mono, in an application domain that a
    /// host creates (the test runner's), once System.Web has been used, ConfigurationManager answers
    /// from the web configuration, where the clients' own lookup finds no endpoint.
    /// </summary>
    internal static class ConfigEndpoint
    {
        /// <summary>The binding of the endpoint for the contract; name "*" takes the contract's only endpoint.</summary>
        internal static Binding Binding(string contract, string name)
        {
            ServiceModelSectionGroup serviceModel = ServiceModel();
            ChannelEndpointElement endpoint = Find(serviceModel, contract, name);
            BindingCollectionElement bindings = serviceModel.Bindings[endpoint.Binding];
            Binding binding = (Binding)Activator.CreateInstance(bindings.BindingType);
            foreach (IBindingConfigurationElement configured in bindings.ConfiguredBindings)
            {
                if (configured.Name == endpoint.BindingConfiguration)
                {
                    configured.ApplyConfiguration(binding);
                }
            }
            return binding;
        }

        /// <summary>The address of the endpoint for the contract.</summary>
        internal static EndpointAddress Address(string contract, string name)
        {
            return new EndpointAddress(Find(ServiceModel(), contract, name).Address);
        }

        private static ServiceModelSectionGroup ServiceModel()
        {
            ExeConfigurationFileMap map = new ExeConfigurationFileMap();
            map.ExeConfigFilename = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            return ServiceModelSectionGroup.GetSectionGroup(ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None));
        }

        private static ChannelEndpointElement Find(ServiceModelSectionGroup serviceModel, string contract, string name)
        {
            foreach (ChannelEndpointElement endpoint in serviceModel.Client.Endpoints)
            {
                if (endpoint.Contract == contract && (name == "*" || endpoint.Name == name))
                {
                    return endpoint;
                }
            }
            throw new InvalidOperationException("Could not find endpoint element with name '" + name + "' and contract '" + contract + "' in the application's config file.");
        }
    }
}
