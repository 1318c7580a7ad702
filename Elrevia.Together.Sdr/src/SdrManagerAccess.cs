/*
 * Holds one static SdrManager. SetInstance ignores every call after the first non-null one, and
 * GetInstance returns null until then.
 */
using Elrevia.Together.Sdr;

class SdrManagerAccess 
{
    static SdrManager instance = null;
    
    public static SdrManager GetInstance() 
    {
        return instance;
    }
    public static void SetInstance(SdrManager manager) 
    {
        if (instance == null) {
            instance = manager;
        }
    }
}
