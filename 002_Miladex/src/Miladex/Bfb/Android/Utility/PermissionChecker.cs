/*
 * Wraps Android runtime-permission calls for Unity through JNI: it reads the device API level,
 * checks and requests permissions, and asks the Unity activity to show its rationale and settings
 * dialogs. A caller can check with CheckSelfPermission, use ShouldShowRequestPermissionRationale
 * to choose between RationaleDialog and RequestPermissions, and finish with
 * ActionApplicationDetailSettings. Each method opens its Java handles in using blocks, so the JNI
 * references are released when the call returns. No method keeps state between calls.
 */
using System;
using UnityEngine;

namespace Miladex.Bfb.Android.Utility {
    public class PermissionChecker : MonoBehaviour {

        /// <summary>
        /// Full Android permission names, passed unchanged as the permission_name arguments of the
        /// methods below.
        /// </summary>
        public static readonly string READ_CALENDAR = "android.permission.READ_CALENDAR";
        public static readonly string WRITE_CALENDAR = "android.permission.WRITE_CALENDAR";
        public static readonly string CAMERA = "android.permission.CAMERA";
        public static readonly string READ_CONTACTS = "android.permission.READ_CONTACTS";
        public static readonly string WRITE_CONTACTS = "android.permission.WRITE_CONTACTS";
        public static readonly string GET_ACCOUNTS = "android.permission.GET_ACCOUNTS";
        public static readonly string ACCESS_FINE_LOCATION = "android.permission.ACCESS_FINE_LOCATION";
        public static readonly string ACCESS_COARSE_LOCATION = "android.permission.ACCESS_COARSE_LOCATION";
        public static readonly string RECORD_AUDIO = "android.permission.RECORD_AUDIO";
        public static readonly string READ_PHONE_STATE = "android.permission.READ_PHONE_STATE";
        public static readonly string CALL_PHONE = "android.permission.CALL_PHONE";
        public static readonly string READ_CALL_LOG = "android.permission.READ_CALL_LOG";
        public static readonly string WRITE_CALL_LOG = "android.permission.WRITE_CALL_LOG";
        public static readonly string ADD_VOICEMAIL = "android.permission.ADD_VOICEMAIL";
        public static readonly string USE_SIP = "android.permission.USE_SIP";
        public static readonly string PROCESS_OUTGOING_CALLS = "android.permission.PROCESS_OUTGOING_CALLS";
        public static readonly string BODY_SENSORS = "android.permission.BODY_SENSORS";
        public static readonly string SEND_SMS = "android.permission.SEND_SMS";
        public static readonly string RECEIVE_SMS = "android.permission.RECEIVE_SMS";
        public static readonly string READ_SMS = "android.permission.READ_SMS";
        public static readonly string RECEIVE_WAP_PUSH = "android.permission.RECEIVE_WAP_PUSH";
        public static readonly string RECEIVE_MMS = "android.permission.RECEIVE_MMS";
        public static readonly string READ_EXTERNAL_STORAGE = "android.permission.READ_EXTERNAL_STORAGE";
        public static readonly string WRITE_EXTERNAL_STORAGE = "android.permission.WRITE_EXTERNAL_STORAGE";

        /// <summary>
        /// Fetched from PackageManager through NativeUtility on every access instead of being
        /// cached, so each read is a new lookup.
        /// </summary>
        public static int PERMISSION_DENIED {
            get {
                return NativeUtility.GetClassConstant<int>("android.content.pm.PackageManager", "PERMISSION_DENIED");
            }
        }
        public static int PERMISSION_GRANTED {
            get {
                return NativeUtility.GetClassConstant<int>("android.content.pm.PackageManager", "PERMISSION_GRANTED");
            }
        }

        /// <summary>
        /// Used only as a label inside the CheckSelfPermission log line.
        /// </summary>
        private const string PERMISSION_CKECK_TAG = "permissioncheck";

        /// <summary>
        /// CheckSelfPermission compares the device API level with this value. At this level or
        /// above it asks the application context; below it, the support-library checker decides.
        /// </summary>
        private const int NEED_ANDROID_SDK = 23;

        /// <summary>
        /// Reads Build.VERSION.SDK_INT, which is 23 on an Android 6.0 device. Nothing is cached, so
        /// every call crosses JNI again.
        /// </summary>
        public static int GetApiLevel() {

            Debug.Log("PermissionChecker#GetApiLevel");

            int retVal = 0;

            using (AndroidJavaClass _class = new AndroidJavaClass("android.os.Build$VERSION"))
            {
                retVal = _class.GetStatic<int>("SDK_INT");
            }

            Debug.Log("retVal : " + retVal);

            return retVal;
        }

        /// <summary>
        /// Compares the platform's answer with PackageManager.PERMISSION_GRANTED, so any other
        /// result, denied included, gives false. The initial true is always overwritten inside the
        /// using block.
        /// </summary>
        public static bool CheckSelfPermission(string permission_name) {

            Debug.Log("PermissionChecker#CheckSelfPermission");

            bool retVal = true;

            // All four handles are created before the branch, so the support-library class is
            // loaded even on the path that does not use it.
            using (AndroidJavaClass _packageManagerClass = new AndroidJavaClass("android.content.pm.PackageManager"))
            using (AndroidJavaClass _permissionChecker = new AndroidJavaClass("android.support.v4.content.PermissionChecker"))
            using (AndroidJavaObject unity_activity = NativeUtility.GetUnityActivity())
            using (AndroidJavaObject _application_context = unity_activity.Call<AndroidJavaObject>("getApplicationContext")) {

                // On an API 22 device, GetApiLevel returns 22, so the support-library
                // checkSelfPermission with the activity decides. On API 23 or newer, the
                // application context answers.
                if (GetApiLevel() >= NEED_ANDROID_SDK) {
                    retVal = _application_context.Call<int>("checkCallingOrSelfPermission", permission_name) == _packageManagerClass.GetStatic<int>("PERMISSION_GRANTED");
                }
                else {
                    retVal = _permissionChecker.CallStatic<int>("checkSelfPermission", unity_activity, permission_name) == _packageManagerClass.GetStatic<int>("PERMISSION_GRANTED");
                }

                Debug.Log(string.Format("CheckSelfPermission : {0} : {1} : {2}", PERMISSION_CKECK_TAG, permission_name, retVal ? "granted" : "dented"));
            }

            Debug.Log("retVal : " + retVal);

            return retVal;
        }

        /// <summary>
        /// Delegates to the support library's ActivityCompat. A true result lets a caller show
        /// RationaleDialog before asking again.
        /// </summary>
        public static bool ShouldShowRequestPermissionRationale(string permission_name) {

            Debug.Log("PermissionChecker#ShouldShowRequestPermissionRationale");

            bool retVal = true;

            using (AndroidJavaClass _activityCompat = new AndroidJavaClass("android.support.v4.app.ActivityCompat"))
            using (AndroidJavaObject unity_activity = NativeUtility.GetUnityActivity()) {
                retVal = _activityCompat.CallStatic<bool>("shouldShowRequestPermissionRationale", unity_activity, permission_name);
            }

            Debug.Log("retVal : " + retVal);

            return retVal;
        }

        /// <summary>
        /// Returns at once without waiting. The user's answers reach the activity later and are not
        /// a return value here.
        /// </summary>
        public static void RequestPermissions(params string[] permission_names) {

            Debug.Log("PermissionChecker#RequestPermissions");

            using (AndroidJavaObject unity_activity = NativeUtility.GetUnityActivity()) {
                // Every request uses the same code, 0, so results cannot be told apart by request
                // code.
                int requestCode = 0;
                unity_activity.Call("requestPermissions", permission_names, requestCode);
            }
        }

        /// <summary>
        /// Asks the activity to show its dialog that explains why the permissions are needed. Its
        /// OK comes back to PermissionCheck.OnPositive through the activity, as the request results
        /// come back to OnPermit and NotAllowed.
        /// </summary>
        public static void RationaleDialog() {

            Debug.Log("PermissionChecker#RationaleDialog");

            using (AndroidJavaObject unity_activity = NativeUtility.GetUnityActivity()) {
                unity_activity.Call("rationaleDialog");
            }
        }

        /// <summary>
        /// Asks the activity to show its dialog that sends the user to the app's settings page;
        /// its OK comes back to PermissionCheck.OnPositive, which opens the page.
        /// </summary>
        public static void ApplicationSettingDialog() {

            Debug.Log("PermissionChecker#ApplicationSettingDialog");

            using (AndroidJavaObject unity_activity = NativeUtility.GetUnityActivity()) {
                unity_activity.Call("applicationSettingDialog");
            }
        }

        /// <summary>
        /// Opens this app's page in the system settings, then closes the Unity activity.
        /// </summary>
        public static void ActionApplicationDetailSettings() {

            Debug.Log("PermissionChecker#ActionApplicationDetailSettings");

            using (AndroidJavaClass _settings = new AndroidJavaClass("android.provider.Settings"))
            using (AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri"))
            using (AndroidJavaObject unity_activity = NativeUtility.GetUnityActivity())
            using (AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", _settings.GetStatic<string>("ACTION_APPLICATION_DETAILS_SETTINGS")))
            using (AndroidJavaObject uri = uriClass.CallStatic<AndroidJavaObject>("fromParts", "package", unity_activity.Call<string>("getPackageName"), null)) {
                intent.Call<AndroidJavaObject>("setData", uri);
                // finish runs only after startActivity, so the settings screen has already been
                // launched when the activity ends.
                unity_activity.Call("startActivity", intent);
                unity_activity.Call("finish");
            }
        }
    }
}
