/*
 * Each new manager registers itself with SdrManagerAccess, which keeps only the first.
 */
namespace Elrevia.Together.Sdr {
    public class SdrManager {
        public SdrManager() {
            SdrManagerAccess.SetInstance(this);
            Initialize();
        }

        private void Initialize() {
        }
    }
}
