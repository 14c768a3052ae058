/*
 * Static helpers that call a native Java dialog class through Unity's Android JNI wrappers to show
 * a rating prompt or a reset-score dialog.
 */
using UnityEngine; //For Debugging In Unity
using System.Runtime.InteropServices;


public class NativeAndroidBridge : MonoBehaviour
{

	public static void showDialogRate(string title, string msg, string url)
	{
		// Passes title, message and url to the static Java method; the using block disposes the
		// Java class reference.
		using (AndroidJavaClass jclass = new AndroidJavaClass("com.lanmeza.nativedialog.NativeDialog"))
	    if (jclass != null)
	    {
	        jclass.CallStatic<int>("showDialogRating", title, msg, url);
	    }
	}

	public static void showAndroidDialog(string title, string msg)
	{
	    // Calls the static Java method showResetScoreDialog with title and message.
	    using (AndroidJavaObject jclass =new AndroidJavaObject( "com.lanmeza.nativedialog.NativeDialog"))

		if (jclass != null)
	    {
	        jclass.CallStatic<int>("showResetScoreDialog", title, msg);
	    }

}
}
