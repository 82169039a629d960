/*
 * Lets callers subscribe to events on a SOAP-over-HTTP client class, whose request handling comes
 * from SoapHttpClientProtocol. Each event has explicit add and remove accessors. They store
 * handlers in one backing delegate field per event, not in a compiler-generated one. Each field is
 * tied to a single event, so subscribing to one event never changes another event's invocation
 * list.
 */
namespace LorbeBex.QuasabexService {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class QuasabexService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Because the accessors are explicit, this event's handler list lives only in
        /// getAllSystemRecordsHandler, and code inside the class must invoke that field, since an
        /// event with custom accessors cannot be invoked by its own name.
        /// </summary>
        public event GetAllSystemRecordsCompletedEventHandler GetAllSystemRecordsCompleted {
            // Adding uses delegate combination, so subscribing the same handler twice puts it in
            // the list twice and it runs twice each time the field is invoked.
            add { getAllSystemRecordsHandler += value; }
            // Removal takes out only the last matching occurrence, removing a handler that was
            // never added leaves the list unchanged, and removing the final handler sets the field
            // back to null.
            remove { getAllSystemRecordsHandler -= value; }
        }

        /// <summary>
        /// Same pattern as above: every event from here on forwards to its own field, so the add
        /// and remove rules just described apply to each of them.
        /// </summary>
        public event AddUpgradeRecordCompletedEventHandler AddUpgradeRecordCompleted {
            add { addUpgradeRecordHandler += value; }
            remove { addUpgradeRecordHandler -= value; }
        }

        public event DeleteUpgradeRecordCompletedEventHandler DeleteUpgradeRecordCompleted {
            add { deleteUpgradeRecordHandler += value; }
            remove { deleteUpgradeRecordHandler -= value; }
        }

        public event EditUpgradeRecordCompletedEventHandler EditUpgradeRecordCompleted {
            add { editUpgradeRecordHandler += value; }
            remove { editUpgradeRecordHandler -= value; }
        }

        public event GetUpgradeRecordCompletedEventHandler GetUpgradeRecordCompleted {
            add { getUpgradeRecordHandler += value; }
            remove { getUpgradeRecordHandler -= value; }
        }

        public event GetAllUpgradeRecordsCompletedEventHandler GetAllUpgradeRecordsCompleted {
            add { getAllUpgradeRecordsHandler += value; }
            remove { getAllUpgradeRecordsHandler -= value; }
        }

        public event AddOrEditUpgradeRecordCompletedEventHandler AddOrEditUpgradeRecordCompleted {
            add { addOrEditUpgradeRecordHandler += value; }
            remove { addOrEditUpgradeRecordHandler -= value; }
        }

        /// <summary>
        /// The updateUPHandler list is separate from the upgrade-record fields above, so
        /// subscribers to those events are not called through this field.
        /// </summary>
        public event UpdateUPCompletedEventHandler UpdateUPCompleted {
            add { updateUPHandler += value; }
            remove { updateUPHandler -= value; }
        }

        public event AddUserRecordCompletedEventHandler AddUserRecordCompleted {
            add { addUserRecordHandler += value; }
            remove { addUserRecordHandler -= value; }
        }

        public event DeleteUserRecordCompletedEventHandler DeleteUserRecordCompleted {
            add { deleteUserRecordHandler += value; }
            remove { deleteUserRecordHandler -= value; }
        }

        public event EditUserRecordCompletedEventHandler EditUserRecordCompleted {
            add { editUserRecordHandler += value; }
            remove { editUserRecordHandler -= value; }
        }

        /// <summary>
        /// EditUserRecord1Completed and EditUserRecord2Completed each have their own handler type
        /// and field, separate from EditUserRecordCompleted, so a listener must subscribe to each
        /// variant it wants.
        /// </summary>
        public event EditUserRecord1CompletedEventHandler EditUserRecord1Completed {
            add { editUserRecord1Handler += value; }
            remove { editUserRecord1Handler -= value; }
        }

        public event EditUserRecord2CompletedEventHandler EditUserRecord2Completed {
            add { editUserRecord2Handler += value; }
            remove { editUserRecord2Handler -= value; }
        }

        public event GetUserRecordCompletedEventHandler GetUserRecordCompleted {
            add { getUserRecordHandler += value; }
            remove { getUserRecordHandler -= value; }
        }

        public event GetAllUserRecordsCompletedEventHandler GetAllUserRecordsCompleted {
            add { getAllUserRecordsHandler += value; }
            remove { getAllUserRecordsHandler -= value; }
        }

        /// <summary>
        /// The userExistsHandler list is kept apart from every user-record field, and nothing here
        /// links the two.
        /// </summary>
        public event UserExistsCompletedEventHandler UserExistsCompleted {
            add { userExistsHandler += value; }
            remove { userExistsHandler -= value; }
        }

        public event AddVersionRecordCompletedEventHandler AddVersionRecordCompleted {
            add { addVersionRecordHandler += value; }
            remove { addVersionRecordHandler -= value; }
        }

        public event DeleteVersionRecordCompletedEventHandler DeleteVersionRecordCompleted {
            add { deleteVersionRecordHandler += value; }
            remove { deleteVersionRecordHandler -= value; }
        }

        public event EditVersionRecordCompletedEventHandler EditVersionRecordCompleted {
            add { editVersionRecordHandler += value; }
            remove { editVersionRecordHandler -= value; }
        }

        public event GetVersionRecordCompletedEventHandler GetVersionRecordCompleted {
            add { getVersionRecordHandler += value; }
            remove { getVersionRecordHandler -= value; }
        }

        public event GetAllVersionRecordsCompletedEventHandler GetAllVersionRecordsCompleted {
            add { getAllVersionRecordsHandler += value; }
            remove { getAllVersionRecordsHandler -= value; }
        }

        public event AddLanguageRecordCompletedEventHandler AddLanguageRecordCompleted {
            // The combined delegate keeps subscription order, so handlers added here run in the
            // order they were added whenever addLanguageRecordHandler is invoked.
            add { addLanguageRecordHandler += value; }
            remove { addLanguageRecordHandler -= value; }
        }
    }
}
