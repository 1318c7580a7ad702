/*
 * Exception subclass that only passes a message, and optionally a wrapped inner exception, on to
 * the base Exception constructors.
 */
using System;
using System.CodeDom;
using System.Windows.Forms;

using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;

using CaliberRmTgNet;

class CacheException : Exception
{
    public CacheException( string Message )
        : base( Message )
    {
    }

    public CacheException( string Message, Exception Inner )
        : base( Message, Inner )
    {
    }
}
