/*
 * Adapts a Java object output stream to the OutputIterator interface: each put serializes one
 * object by writing it to the wrapped stream, while both advance overloads do nothing, so put
 * alone decides what reaches the output. Copies made through the copy constructor or
 * MemberwiseClone share the one stream, so writes through any copy land in the same output in call
 * order.
 */
namespace com.tormera.modules.impl.nlayout.alg.legacy.collections
{
    using System;

    public partial class ObjectOutputStreamIterator : OutputIterator
    {
        #region "cor - Constructor Methods"

        public ObjectOutputStreamIterator(java.io.ObjectOutputStream objectoutputstream)
        {
            stream = objectoutputstream;
        }

        public ObjectOutputStreamIterator(ObjectOutputStreamIterator objectoutputstreamiterator)
        {
            stream = objectoutputstreamiterator.stream;
        }

        #endregion

        public virtual void put(object obj)
        {
            // An IOException is rethrown so the caller learns that the write failed.
            try
            {
                stream.writeObject(obj);
            }
            catch (java.io.IOException)
            {
                throw;
            }
        }

        public virtual void advance()
        {
        }

        public virtual void advance(int i)
        {
        }

        public virtual Object MemberwiseClone()
        {
            object object1 = new ObjectOutputStreamIterator(this);
            return object1;
        }

        public override string ToString()
        {
            string s = com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
            return s;
        }
    }
}
