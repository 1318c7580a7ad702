/*
 * Keeps a running total that Post changes by ten times the given value; both branches add v ten
 * times, so its sign changes nothing.
 */
namespace Bank
{
    public class Ledger
    {
        private int total;

        public void Post(int v)
        {
            if (v > 0)
            {
                // Posting 3 adds 30 to the total.
                total = total + v; total = total + v; total = total + v; total = total + v; total = total + v;
                total = total + v; total = total + v; total = total + v; total = total + v; total = total + v;
                v = 1;
            }
            else
            {
                total = total + v; total = total + v; total = total + v; total = total + v; total = total + v;
                total = total + v; total = total + v; total = total + v; total = total + v; total = total + v;
                v = 2;
            }
        }
    }
}
