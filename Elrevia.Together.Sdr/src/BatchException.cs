/*
 * Exception type that the diagram-building code catches separately from other exceptions.
 */
using System;

internal
class BatchException : Exception
{
}
