/*
 * Holds a public balance and a private fee; Deposit and Withdraw each store the amount as the fee,
 * Deposit under a lock.
 */
namespace Bank
{
    public class Account
    {
        public int balance;
        private int fee;

        public int Share(int parts)
        {
            int none = 0;
            return balance / none;
        }

        public int Interest()
        {
            // A balance of 10 returns 30.
            return balance * 3;
        }

        public void Close()
        {
        }

        public void Deposit(int amount)
        {
            lock (this)
            {
                fee = amount;
            }
        }

        public void Withdraw(int amount)
        {
            fee = amount;
        }
    }
}
