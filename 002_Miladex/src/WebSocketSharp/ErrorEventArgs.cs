using System;
using System.Security.Cryptography.X509Certificates;
using System.Timers;
using System.Net.Security;
using System.Net.Sockets;
using System.IO;
using System.IO.Compression;
using System.Runtime.CompilerServices;

namespace WebSocketSharp {
/// <summary>
/// Represents the event data for the <see cref="E:WebSocketSharp.WebSocket.OnError"/> event.
/// </summary>
public class ErrorEventArgs : EventArgs
{
  private Exception             _exception;
  private string                _message;

  /// <summary>
  /// Exception is left null for errors not caused by an exception.
  /// </summary>
  internal ErrorEventArgs (string message)
    : this (message, null)
  {
  }

  /// <summary>
  /// Both values are stored as given, with no null check, so either may be null.
  /// </summary>
  internal ErrorEventArgs (string message, Exception exception)
  {
    _message = message;
    _exception = exception;
  }

  /// <summary>
  /// Gets the exception that caused the error.
  /// </summary>
  /// <value>
  /// An <see cref="T:System.Exception"/> that represents the cause of the error,
  /// or <see langword="null"/> if the error is not due to an exception.
  /// </value>
  public Exception Exception {
    get {
      return _exception;
    }
  }

  /// <summary>
  /// Gets the error message.
  /// </summary>
  /// <value>
  /// A <see cref="string"/> that represents the message of the error.
  /// </value>
  public string Message {
    get {
      return _message;
    }
  }
}
}
