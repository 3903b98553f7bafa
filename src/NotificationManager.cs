/*
 * Holds a DataManager field, and Initialize takes an id but has an empty body.
 */
using UnityEngine;




public class NotificationManager : MonoBehaviour {
    public DataManager dataManager;

    public void Initialize (string oneSignalId) {
    }
}
