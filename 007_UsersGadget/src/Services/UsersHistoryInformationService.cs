/*
 * Exposes every stored history point through a WCF operation. It reads the same store type that
 * the controller and the scheduled job write to, so their saves are visible here.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.ServiceModel;
using System.ServiceModel.Activation;
using UsersGadget.Models;
using EPiServer.Data.Dynamic;

namespace UsersGadget.Services
{
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceContract(Namespace = "")]
    public class UsersHistoryInformationService
    {
        [OperationContract]
        public List<UsersHistoryInformation> GetUsersHistoryInformation()
        {
            // The store is opened on every call, and the whole list is returned unpaged.
            DynamicDataStore<UsersHistoryInformation> store = DynamicDataStore<UsersHistoryInformation>.CreateStore(false);

            return store.ToList<UsersHistoryInformation>();
        }
    }
}
