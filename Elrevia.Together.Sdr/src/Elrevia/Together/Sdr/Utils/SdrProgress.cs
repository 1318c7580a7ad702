/*
 * Wraps an IDE progress indicator for long analysis runs. start resets the counters and opens an
 * indicator sized to the expected total. advance and mayBeAdvance step the bar by one, while the
 * three-flag overload sets the bar from the message and block tallies and labels it with all three
 * tallies. When the IDE reports a cancel, the indicator is stopped and BatchException is thrown
 * out of the advance call that noticed it. Otherwise the caller closes the indicator with finish.
 */
using System;
using Elrevia.Together.OpenAPI3.IDECore;
using Elrevia.Together.OpenAPI3.IDECore.Progress;

namespace Elrevia.Together.Sdr.Utils 
{
    public class SdrProgress 
    {
        private int objectCount = 0;
        private int messageCount = 0;
        private int blockCount = 0;
        private int totalCount = 0;
        private IIdeProgress progress = null;
        private DateTime lastAdvanceTime = new DateTime();

        public void start(int total) 
        {
            objectCount = 0;
            messageCount = 0;
            blockCount = 0;
            totalCount = total;
            progress = IdeCoreAccess.IdeProgressIndicator.Start(true,total,null,10000);
            lastAdvanceTime = DateTime.Now;
        }
        
        public void mayBeAdvance()
        {
            TimeSpan elapsed = DateTime.Now - lastAdvanceTime;
            // Throttles stepping to once per two seconds, so callers in tight loops can call this
            // freely; an earlier call does nothing.
            if (elapsed.TotalSeconds > 2)
            {
                advance();
            }
        }
        
        public void advance() 
        {
            lastAdvanceTime = DateTime.Now;
            if (progress != null) {
                if (progress.Label == null)
                {
                    progress.Label = Resources2.GetString2("$AnalizingTheCode");
                }
                
                // Example: with a total of 100, once Count exceeds 80 the total becomes 150 and a
                // fresh indicator takes over the count and label. The bar therefore never fills
                // before the work ends.
                if (progress.Count > totalCount * 0.8) 
                {
                    totalCount = (int)(totalCount * 1.5);
                    IIdeProgress newProgress = IdeCoreAccess.IdeProgressIndicator.Start(true,totalCount,null,0);
                    newProgress.Count = progress.Count;
                    newProgress.Label = progress.Label;
                    progress.Stop();
                    progress = newProgress;
                }
                progress.Count++;
                // Pumps the Windows message queue so the indicator repaints and its cancel request
                // can be seen while the caller holds the UI thread.
                System.Windows.Forms.Application.DoEvents();
                if (progress.CancelRequested)
                {
                    finish();
                    throw new BatchException();
                }
            }
        }

        public void advance(bool isObject,bool isMessage,bool isBlock) 
        {
            if (isObject)
            {
                objectCount++;
            }
            if (isMessage) 
            {
                messageCount++;
            }
            if (isBlock) 
            {
                blockCount++;
            }
            System.Windows.Forms.Application.DoEvents();
            if (progress != null) 
            {
                // Objects only feed the label; the bar position is messages plus blocks and
                // ignores totalCount.
                progress.Count = messageCount+blockCount;
                progress.Label = string.Format(Resources2.GetString2("$objects1Messages2StatementBlocks3"),objectCount,messageCount,blockCount);
                if (progress.CancelRequested)
                {
                    finish();
                    throw new BatchException();
                }
            }
        }

        public void finish() 
        {
            if (progress != null)
            {
                progress.Stop();
                progress = null;
            }
        }
    }
}
