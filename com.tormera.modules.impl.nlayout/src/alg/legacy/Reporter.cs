/*
 * Holds at most one buffered file stream for debug text: open creates it, the output methods write
 * Latin-1 lines through it, and flush and close push out or release it. Every write checks the
 * stream first, so calls made before open, after close or after a failed open do nothing and raise
 * no error. Any IOException in any method sets the field to null, which is the single shared off
 * state that all later calls test.
 */
using com.tormera.modules.impl.nlayout.alg.legacy.geometry;

namespace com {
    namespace tormera {

        namespace modules {

            namespace impl {

                namespace nlayout {

                    namespace alg {

                        namespace legacy {

                            /// <summary>
                            /// Writes debug text to a file. After any I/O error the stream is
                            /// dropped and later output is silently ignored.
                            /// </summary>
                            public class Reporter {
                                /// <summary>
                                /// A null value here means there is no output target. Each write
                                /// method tests it first and returns, so the methods need no
                                /// separate enabled flag.
                                /// </summary>
                                private java.io.DataOutputStream stream;

                                public virtual bool open(string fileName) {
                                    try {
                                        // If a stream is already open, it is closed before
                                        // being replaced.
                                        this.close();
                                        // FileOutputStream creates the file or truncates an
                                        // existing one. The 128-byte buffer holds text from
                                        // outputString_ until a flush or close.
                                        this.stream = new java.io.DataOutputStream(new java.io.BufferedOutputStream(new java.io.FileOutputStream(fileName), 128));
                                        return true;
                                    }
                                    catch (java.io.IOException) {
                                        // The earlier close has already dropped any previous
                                        // stream, so a failed reopen leaves the reporter writing
                                        // nothing rather than writing to the old file.
                                        stream = null;
                                        return false;
                                    }
                                }

                                public virtual void close() {
                                    try {
                                        if (stream != null) {
                                            stream.close();
                                        }
                                        // The reference is cleared after closing, so a second
                                        // close or a later write is a no-op rather than a call on
                                        // a closed stream.
                                        stream = null;
                                    }
                                    catch (java.io.IOException) {
                                        // The reference is dropped even when close fails, so the
                                        // reporter does not retry on a broken stream.
                                        this.stream = null;
                                    }
                                }

                                public virtual void flush() {
                                    try {
                                        if (this.stream != null) {
                                            this.stream.flush();
                                        }
                                    }
                                    catch (java.io.IOException) {
                                        // A failed flush disables all further output, and the
                                        // buffered data is lost.
                                        this.stream = null;
                                    }
                                }

                                public virtual void outputInjection(Injection inj) {
                                    // Each line is flushed immediately by outputString, so the
                                    // report survives a crash at the cost of speed.
                                    this.outputString("offset = " + inj.offset);
                                    this.outputString("bary1 = " + inj.bary1 + " bary2 = " + inj.bary2);
                                    this.outputString("bestOffset = " + inj.bestOffset);
                                    // The attractor line appears only when attractorFlag is set,
                                    // so one injection produces five or six lines.
                                    if (inj.attractorFlag) {
                                        this.outputString("attractorOffset = " + inj.attractorOffset);
                                    }
                                    this.outputString("minBound = " + inj.minBound + " maxBound = " + inj.maxBound);
                                    this.outputString("leftIconSpace = " + inj.leftIconSpace + " rightIconSpace = " + inj.rightIconSpace);
                                }

                                public virtual void outputIcon(Icon icon) {
                                    // Geometry is read through a cast to GRectangle, so the icon
                                    // must be a GRectangle, or the C# cast throws
                                    // InvalidCastException before anything is written.
                                    this.outputString("x = " + ((GRectangle)icon).getX() + ", y = " + ((GRectangle)icon).getY());
                                    this.outputString("w = " + ((GRectangle)icon).getWidth() + ", h = " + ((GRectangle)icon).getHeight());
                                    if (icon.isDirected()) {
                                        this.outputString("Is directed.");
                                    }
                                    this.outputString("sin = " + ((GRectangle)icon).getSin() + ", cos = " + ((GRectangle)icon).getCos());
                                }

                                public virtual void outputString(string s) {
                                    // With no stream the text is discarded and nothing is thrown.
                                    if (this.stream == null) {
                                        return;
                                    }
                                    try {
                                        // writeBytes keeps only the low byte of each char, so
                                        // non-Latin-1 text is altered.
                                        this.stream.writeBytes(s + "\n");
                                        // Flushing after every line also writes out any text that
                                        // outputString_ has left in the buffer before it.
                                        this.stream.flush();
                                    }
                                    catch (java.io.IOException) {
                                        this.stream = null;
                                    }
                                }
                                /// <summary>
                                /// Writes without a newline or flush. Data may stay buffered until
                                /// flush or close.
                                /// </summary>
                                public virtual void outputString_(string s) {
                                    if (this.stream == null) {
                                        return;
                                    }
                                    try {
                                        // No newline is added here. A caller can build one line
                                        // from several calls and end it with outputString.
                                        this.stream.writeBytes(s);
                                    }
                                    catch (java.io.IOException) {
                                        this.stream = null;
                                    }
                                }

                                public Reporter() {
                                    // A new reporter starts with no stream, so output sent before
                                    // open is discarded.
                                    this.stream = null;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
