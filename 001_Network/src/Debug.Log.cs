/*
 * Routes debug messages, warnings, errors, asserts and exceptions to the Unity console and,
 * optionally, to a UTF-8 text file that is appended to. The static Debug class gates console
 * output on m_IsDebugBuild and file output on m_LogFileIsWritable; both flags start false, so
 * nothing is logged until a caller sets them. File writes go through LogFile.GetInstance, which
 * lazily creates a persistent GameObject whose Awake creates the log directory and opens the file.
 * Most Debug methods carry Conditional attributes, so calls to them are dropped from builds that
 * define neither BUILD_TARGET_DEBUG nor BUILD_TARGET_DEBUG_OPT.
 */
using UnityEngine;
using System.IO;
using System;
using System.Text;
using ExtUI;

public class LogFile : MonoBehaviour
{
    /// <summary>
    /// Appended to the log directory with no separator, so PathUtil.GetLogDirectory must return a
    /// path ending in a separator for the file to land inside that directory.
    /// </summary>
    static readonly string LOG_FILENAME = "log.txt";
    static LogFile m_instance;
    Stream m_file;

    /// <summary>
    /// AddComponent runs Awake at once and Awake assigns m_instance, so the value returned right
    /// after creating the object is the new component.
    /// </summary>
    public static LogFile GetInstance()
    {
        if (m_instance == null)
        {
            GameObject go = new GameObject();
            go.AddComponent<LogFile>();
            go.name = "LogFile";
        }
        return m_instance;
    }

    /// <summary>
    /// Closes the stream and destroys the component on quit; m_file is then null, so later Write
    /// calls do nothing.
    /// </summary>
    public void OnApplicationQuit()
    {
        if (m_instance != null)
        {
            m_file.Close();
            m_file = null;
            Destroy(m_instance);
        }
    }

    // Monobehaviourを継承したScriptのAddComponentで呼ばれるイベント関数。//Don't rename
    void Awake()
    {
        // A second LogFile destroys its whole GameObject and leaves the first instance and its
        // open file in place.
        if (m_instance != null)
        {
            //2つ目が見つかったので自殺
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);

        m_instance = this;
        var fileDire = PathUtil.GetLogDirectory();
        if (!Directory.Exists(fileDire))
        {
            Directory.CreateDirectory(fileDire);
        }
        fileDire += LOG_FILENAME;
        // Append mode keeps lines from earlier sessions; FileShare.ReadWrite lets other readers
        // and writers open the file while it is held open here.
        m_file = File.Open(fileDire, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
        Write("---------- LogFile begin ----------");
        CommonObject.Instance.Attach(gameObject);
    }

    public void Write(string msg)
    {
        if (m_file != null)
        {
            // Each message becomes one UTF-8 line ending in "\n"; nothing is written while m_file
            // is null, before Awake or after quit.
            var buff = Encoding.UTF8.GetBytes((msg + "\n").ToCharArray());
            m_file.Write(buff, 0, buff.Length);
        }
    }

    public void Write(System.Object msg)
    {
        // A null msg throws here, since ToString is called on it.
        Write(msg.ToString());
    }
}

public static class Debug
{
	// 独自の有効フラグ
	public static bool m_IsDebugBuild = false;
	//ログファイルを使うか
	public static bool m_LogFileIsWritable = false;

    /// <summary>
    /// Prefixes used only in the file output; console lines never carry them.
    /// </summary>
    public static readonly string m_info_tag = "info: ";
    public static readonly string m_error_tag = "error: ";
    public static readonly string m_warning_tag = "warning: ";
	
	/// <summary>
	/// Turns console logging off again; the file flag is left as it is.
	/// </summary>
	public static void SetUp()
	{
		m_IsDebugBuild = false;
	}

    /// <summary>
    /// Pauses the editor through UnityEngine.Debug.Break, and only when IsEnable is true.
    /// </summary>
    public static void Break()
    {
        if ( IsEnable() )
        {
            UnityEngine.Debug.Break();
        }
    }

    /// <summary>
    /// Console output needs IsEnable; the file line needs both IsEnable and LogFileIsWritable.
    /// </summary>
    [System.Diagnostics.Conditional("BUILD_TARGET_DEBUG")]
    [System.Diagnostics.Conditional("BUILD_TARGET_DEBUG_OPT")]
    public static void Log( object message )
    {
        if ( IsEnable() )
        {
            UnityEngine.Debug.Log( message );
            if (LogFileIsWritable())
                LogFile.GetInstance().Write(m_info_tag + message );
        }
    }

    [System.Diagnostics.Conditional("BUILD_TARGET_DEBUG")]
    [System.Diagnostics.Conditional("BUILD_TARGET_DEBUG_OPT")]
    public static void Log( object message, UnityEngine.Object context )
    {
        if ( IsEnable() )
        {
            UnityEngine.Debug.Log( message, context );
            if (LogFileIsWritable())
                LogFile.GetInstance().Write(m_info_tag + message);
        }
    }

    [System.Diagnostics.Conditional("BUILD_TARGET_DEBUG")]
    [System.Diagnostics.Conditional("BUILD_TARGET_DEBUG_OPT")]
    public static void LogError( object message )
    {
        if ( IsEnable() )
        {
            // The console gets the message wrapped in a red rich-text color tag; the file copy
            // gets the same tag plus the error prefix.
            string debug_message = m_error_tag + "<color=red>" + message + "</color>";
            UnityEngine.Debug.LogError( "<color=red>" + message + "</color>" );
            if (LogFileIsWritable())
                LogFile.GetInstance().Write(debug_message);
        }
    }

    [System.Diagnostics.Conditional("BUILD_TARGET_DEBUG_OPT")]
    [System.Diagnostics.Conditional("BUILD_TARGET_DEBUG")]
    public static void LogError( object message, UnityEngine.Object context )
    {
        if ( IsEnable() )
        {
            string debug_message = m_error_tag + "<color=red>" + message + "</color>";
            // With a context, the console receives the bare message without the color tag, while
            // the file copy is still tagged.
            UnityEngine.Debug.LogError( message, context );
            if (LogFileIsWritable())
                LogFile.GetInstance().Write(debug_message);
        }
    }

    [System.Diagnostics.Conditional("BUILD_TARGET_DEBUG")]
    [System.Diagnostics.Conditional("BUILD_TARGET_DEBUG_OPT")]
    public static void LogWarning( object message )
    {
        if ( IsEnable() )
        {
            string debug_message = m_warning_tag + "<color=yellow>" + message + "</color>";
            UnityEngine.Debug.LogWarning( "<color=yellow>" + message + "</color>" );
            if (LogFileIsWritable())
                LogFile.GetInstance().Write(debug_message);
        }
    }

    [System.Diagnostics.Conditional("BUILD_TARGET_DEBUG")]
    [System.Diagnostics.Conditional("BUILD_TARGET_DEBUG_OPT")]
    public static void LogWarning( object message, UnityEngine.Object context )
    {
        if ( IsEnable() )
        {
            string debug_message = m_warning_tag + "<color=yellow>" + message + "</color>";
            UnityEngine.Debug.LogWarning( "<color=yellow>" + message + "</color>", context );
            if (LogFileIsWritable())
                LogFile.GetInstance().Write(debug_message);
        }
    }

    /// <summary>
    /// Asserts never write to the console and ignore IsEnable: a false condition is recorded only
    /// in the log file, and only when LogFileIsWritable is true.
    /// </summary>
    [System.Diagnostics.Conditional("BUILD_TARGET_DEBUG_OPT")]
    [System.Diagnostics.Conditional("BUILD_TARGET_DEBUG")]
    public static void Assert( bool condition )
    {
        if ( !condition && LogFileIsWritable())
            LogFile.GetInstance().Write("Assert!!");
    }

    [System.Diagnostics.Conditional("BUILD_TARGET_DEBUG_OPT")]
    [System.Diagnostics.Conditional("BUILD_TARGET_DEBUG")]
    public static void Assert( bool condition, object message )
    {
        if ( !condition && LogFileIsWritable())
            LogFile.GetInstance().Write("Assert!! message = " + message);
    }

    [System.Diagnostics.Conditional("BUILD_TARGET_DEBUG")]
    [System.Diagnostics.Conditional("BUILD_TARGET_DEBUG_OPT")]
    public static void Assert( bool condition, UnityEngine.Object context )
    {
        // A null context throws when the condition is false and file logging is on, because
        // ToString is called on it.
        if (!condition && LogFileIsWritable())
            LogFile.GetInstance().Write("Assert!!  context = " + context.ToString());
    }

    [System.Diagnostics.Conditional("BUILD_TARGET_DEBUG")]
    [System.Diagnostics.Conditional("BUILD_TARGET_DEBUG_OPT")]
    public static void Assert( bool condition, object message, UnityEngine.Object context )
    {
        if (!condition && LogFileIsWritable())
            LogFile.GetInstance().Write("Assert!! message = " + message + " context = " + context.ToString());
    }

    [System.Diagnostics.Conditional("BUILD_TARGET_DEBUG_OPT")]
    [System.Diagnostics.Conditional("BUILD_TARGET_DEBUG")]
    public static void LogException( System.Exception exception )
    {
        if ( IsEnable() )
        {
            UnityEngine.Debug.LogException( exception );
            if (LogFileIsWritable())
                LogFile.GetInstance().Write(m_error_tag + exception.ToString());
        }
    }

    [System.Diagnostics.Conditional("BUILD_TARGET_DEBUG")]
    [System.Diagnostics.Conditional("BUILD_TARGET_DEBUG_OPT")]
    public static void LogException( System.Exception exception, UnityEngine.Object context )
    {
        if ( IsEnable() )
        {
            UnityEngine.Debug.LogException( exception, context );
            if (LogFileIsWritable())
                LogFile.GetInstance().Write(m_error_tag + exception.ToString() + " context = " + context.ToString());
        }
    }

    public static bool IsEnable()
    {
        return m_IsDebugBuild;
    }

    public static bool LogFileIsWritable()
    {
        return m_LogFileIsWritable;
    }

    // トリガ
    public static void BreakOrThrow( string message )
    {
        // Throws on every call whatever the debug and file flags say, and has no Conditional
        // attribute, so it runs in every build.
        throw new Exception( message );
    }
}
