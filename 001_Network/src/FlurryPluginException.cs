/*
 * Message-only exception that wraps string error reports passed to Flurry.
 */
using System;


public class FlurryPluginException : Exception
{

    public FlurryPluginException(string str) : base(str)
    {
    }
}
