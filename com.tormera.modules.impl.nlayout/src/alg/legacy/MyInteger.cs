/*
 * Wraps one public, mutable int, so every holder of the same MyInteger sees each change to value.
 */
namespace com {
    namespace tormera {

        namespace modules {

            namespace impl {

                namespace nlayout {

                    namespace alg {

                        namespace legacy {

                            /// <summary>
                            /// value has no range check and can be reassigned at any time after
                            /// construction.
                            /// </summary>
                            sealed public class MyInteger {
                                public int value;
                                public MyInteger(int value) {
                                    this.value = value;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
