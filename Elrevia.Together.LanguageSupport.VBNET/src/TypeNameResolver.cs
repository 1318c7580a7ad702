/*
 * Delegate type mapping a namespace string and an SciType to a string.
 */
using Elrevia.SCI;

internal delegate string TypeNameResolver(string nameSpace, SciType type);
