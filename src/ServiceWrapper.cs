/*
 * Creates WCF client channels for a contract from a named endpoint configuration and an address,
 * and swaps every operation's DataContract serializer behavior for one that uses the operation's
 * own known types. ServiceWrapper applies that swap to the factory's endpoint before
 * CreateChannel, which opens the factory with whatever behaviors it has at that point.
 */
namespace KactusDiscovery
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.ServiceModel;
    using System.ServiceModel.Description;


    public class ServiceWrapper<T>
    {
        public T Channel { get; private set; }

        public ServiceWrapper(string endpointConfigurationName, string remoteAddress)
        {
            ChannelFactory<T> factory = new ChannelFactory<T>(endpointConfigurationName, new EndpointAddress(remoteAddress));
            KnownTypesBehavior.Apply(factory.Endpoint);
            Channel = factory.CreateChannel();
        }
    }

    // Serializes each operation with the known types of its contract ([ServiceKnownType(typeof(object[]))]),
    // which Mono's WCF drops. Client and service endpoints both call Apply.
    public class KnownTypesBehavior : DataContractSerializerOperationBehavior
    {
        private OperationDescription operation;

        public KnownTypesBehavior(OperationDescription operation) : base(operation)
        {
            this.operation = operation;
        }

        public override XmlObjectSerializer CreateSerializer(Type type, string name, string ns, IList<Type> knownTypes)
        {
            // The knownTypes argument is ignored, so an object[] declared by ServiceKnownType on
            // the contract is still passed here.
            return new DataContractSerializer(type, name, ns, operation.KnownTypes);
        }

        public static void Apply(ServiceEndpoint endpoint)
        {
            foreach (OperationDescription operation in endpoint.Contract.Operations)
            {
                // Taking out the stock behavior first leaves a single serializer behavior on each
                // operation.
                operation.Behaviors.Remove<DataContractSerializerOperationBehavior>();
                operation.Behaviors.Add(new KnownTypesBehavior(operation));
            }
        }
    }
}
