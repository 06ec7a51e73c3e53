/*
 * An empty marker attribute; with no AttributeUsage it may go on any target.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Framework.Annotations
{
    public class ItemCanBeNullAttribute : Attribute
    {
    }
}
