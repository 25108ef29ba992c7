// The child-health service's web reference (its generated client is not in the tree): the members the activities call, as SOAP to Url over the served WCF client.
using System;
using System.Collections.Concurrent;
using System.Data;
using System.ServiceModel;
using ViewModelOperations;

namespace App5.WebRefChild
{
    /// <summary>
    /// Contract the cached channel is built from. With XmlSerializerFormat, XmlSerializer writes
    /// the request body, so the operation names and the parameters' names and order are the message
    /// itself. Renaming or reordering a parameter here changes what the server receives, even
    /// though every caller still compiles.
    /// </summary>
    [ServiceContract(Namespace = "http://tempuri.org/")]
    [XmlSerializerFormat]
    public interface WebServiceChildren1114Soap
    {
        /// <summary>
        /// The string results come back as the server's text, unparsed, so any success or error
        /// code in them is for the caller to read.
        /// </summary>
        [OperationContract] string InsertUser(string userName, string userPass, string userEmail);
        /// <summary>
        /// DateTime values go out as xs:dateTime, and their Kind decides the form: Utc adds Z,
        /// Local adds the device's offset, and Unspecified adds none. A date taken from
        /// DateTime.Today is Local, so it carries the offset.
        /// </summary>
        [OperationContract] string InsertChild(int userId, string childName, int childHeight, int childWeight, DateTime childBrithday, string childNutitionType, bool childDiabetes);
        /// <summary>
        /// No operation is marked IsOneWay, so void ones like this still wait for the server's
        /// reply, and a fault reaches the caller.
        /// </summary>
        [OperationContract] void InsertVaccineChild(int childId);
        [OperationContract] string SelectChildName(int childId);
        /// <summary>
        /// A DataSet travels as its own schema followed by its data, and XmlSerializer rebuilds the
        /// tables from that schema on the device.
        /// </summary>
        [OperationContract] DataSet SelectChidMonthAndDiabites(int childId);
        [OperationContract] DataSet SelectChildFood(int childId);
        [OperationContract] DataSet SelectUserChildren(int userId);
        [OperationContract] DataSet SelectChildData(int childId);
        [OperationContract] string UpdateChild(int childId, int childHeight, int childWeight, string childNutitionType, bool childDiabetes);
        [OperationContract] string DeletChild(int childId);
        [OperationContract] DataSet SelectChildVaccine(int childId);
        [OperationContract] string UpdateVaccineChild(int vaccineChildId, DateTime vaccineChildDate);
        [OperationContract] DataSet SelectChildAttention(int childId);
        [OperationContract] string InsertAttention(int childId, string attentionDetail, DateTime attentionDate);
        [OperationContract] string DeletChildAttention(int attentionId);
        [OperationContract] DataSet SelectChildDrug(int childId);
        [OperationContract] string InsertDrug(int childId, string drugName, DateTime drugDate, DateTime drugDateStopTaking, int drugDoses);
        [OperationContract] string DeletDrug(int drugId);
        [OperationContract] void UpdateDrugTimeChildren(int userId);
        [OperationContract] DataSet SelectBrodcastDrug(int userId);
        [OperationContract] void ReseveNotificationDrug(int drugId);
        [OperationContract] DataSet SelectBrodcastAttention(int userId);
        [OperationContract] void ReseveNotificationAttention(int attentionId);
        [OperationContract] DataSet SelectBrodcastVaccine(int userId);
    }

    /// <summary>
    /// Keeps a synchronous proxy surface: every method makes one blocking call with its arguments
    /// unchanged, with no retry and no caching of results.
    /// </summary>
    public class WebServiceChildren1114
    {
        /// <summary>
        /// Static, so every instance whose Url resolves to the same address shares one channel.
        /// GetOrAdd may run the factory twice when two threads miss at once, but it keeps only one
        /// channel. Entries are never removed.
        /// </summary>
        static readonly ConcurrentDictionary<string, WebServiceChildren1114Soap> channels = new ConcurrentDictionary<string, WebServiceChildren1114Soap>();

        /// <summary>
        /// Read again on every call, so setting it to another address sends later calls over that
        /// address's channel.
        /// </summary>
        public string Url { get; set; }

        /// <summary>One channel per address, shared by all callers; APP5_SERVER_URL moves the address.</summary>
        WebServiceChildren1114Soap Service => channels.GetOrAdd(ServerAddress.Resolve(Url), url =>
            new ChannelFactory<WebServiceChildren1114Soap>(new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue }, new EndpointAddress(url)).CreateChannel());

        /// <summary>
        /// Each call blocks its thread until the reply arrives or the binding's send timeout ends
        /// it, which is one minute by default for BasicHttpBinding.
        /// </summary>
        public string InsertUser(string userName, string userPass, string userEmail) => Service.InsertUser(userName, userPass, userEmail);

        public string InsertChild(int userId, string childName, int childHeight, int childWeight, DateTime childBrithday, string childNutitionType, bool childDiabetes) =>
            Service.InsertChild(userId, childName, childHeight, childWeight, childBrithday, childNutitionType, childDiabetes);

        public void InsertVaccineChild(int childId) => Service.InsertVaccineChild(childId);

        public string SelectChildName(int childId) => Service.SelectChildName(childId);

        public DataSet SelectChidMonthAndDiabites(int childId) => Service.SelectChidMonthAndDiabites(childId);

        public DataSet SelectChildFood(int childId) => Service.SelectChildFood(childId);

        public DataSet SelectUserChildren(int userId) => Service.SelectUserChildren(userId);

        public DataSet SelectChildData(int childId) => Service.SelectChildData(childId);

        public string UpdateChild(int childId, int childHeight, int childWeight, string childNutitionType, bool childDiabetes) =>
            Service.UpdateChild(childId, childHeight, childWeight, childNutitionType, childDiabetes);

        /// <summary>
        /// Communication failures, SOAP faults and timeouts surface here as exceptions, and this
        /// class catches none of them.
        /// </summary>
        public string DeletChild(int childId) => Service.DeletChild(childId);

        public DataSet SelectChildVaccine(int childId) => Service.SelectChildVaccine(childId);

        public string UpdateVaccineChild(int vaccineChildId, DateTime vaccineChildDate) => Service.UpdateVaccineChild(vaccineChildId, vaccineChildDate);

        public DataSet SelectChildAttention(int childId) => Service.SelectChildAttention(childId);

        public string InsertAttention(int childId, string attentionDetail, DateTime attentionDate) => Service.InsertAttention(childId, attentionDetail, attentionDate);

        public string DeletChildAttention(int attentionId) => Service.DeletChildAttention(attentionId);

        public DataSet SelectChildDrug(int childId) => Service.SelectChildDrug(childId);

        public string InsertDrug(int childId, string drugName, DateTime drugDate, DateTime drugDateStopTaking, int drugDoses) =>
            Service.InsertDrug(childId, drugName, drugDate, drugDateStopTaking, drugDoses);

        public string DeletDrug(int drugId) => Service.DeletDrug(drugId);

        public void UpdateDrugTimeChildren(int userId) => Service.UpdateDrugTimeChildren(userId);

        public DataSet SelectBrodcastDrug(int userId) => Service.SelectBrodcastDrug(userId);

        public void ReseveNotificationDrug(int drugId) => Service.ReseveNotificationDrug(drugId);

        public DataSet SelectBrodcastAttention(int userId) => Service.SelectBrodcastAttention(userId);

        public void ReseveNotificationAttention(int attentionId) => Service.ReseveNotificationAttention(attentionId);

        /// <summary>
        /// The binding's MaxReceivedMessageSize of int.MaxValue lets a large DataSet reply through.
        /// With the default of 65536 bytes, a bigger reply would fail.
        /// </summary>
        public DataSet SelectBrodcastVaccine(int userId) => Service.SelectBrodcastVaccine(userId);
    }
}
