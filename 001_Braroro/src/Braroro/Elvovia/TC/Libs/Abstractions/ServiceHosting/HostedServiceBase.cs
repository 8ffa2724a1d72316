using System;
using System.Threading;
using System.Threading.Tasks;
using Braroro.Elvovia.TC.Libs.Abstractions.Logging;
using Braroro.Elvovia.TC.Libs.Abstractions.Util;
using Microsoft.Extensions.Hosting;

namespace Braroro.Elvovia.TC.Libs.Abstractions.ServiceHosting
{
    /// <summary>
    /// A background service whose work can be repeated by a periodic timer.
    /// </summary>
    public abstract class HostedServiceBase : BackgroundService
    {
        private readonly object timerLock = new object();
        private readonly CancellationTokenSource timerCancellation = new CancellationTokenSource();
        private Timer timer;

        /// <summary>
        /// Starts the timer that runs ExecuteAsync again on each tick; a second call while it runs
        /// changes nothing.
        /// </summary>
        protected void StartTimer(TimerOptions options)
        {
            lock (this.timerLock)
            {
                if (this.timer != null)
                {
                    return;
                }

                this.timer = new Timer(_ => this.Tick(), null, options.Interval, options.Interval);
            }
        }

        /// <inheritdoc />
        public override async Task StopAsync(CancellationToken cancellationToken)
        {
            lock (this.timerLock)
            {
                this.timer?.Dispose();
                this.timerCancellation.Cancel();
            }

            await base.StopAsync(cancellationToken);
        }

        private async void Tick()
        {
            try
            {
                await this.ExecuteAsync(this.timerCancellation.Token);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, $"{this.GetType().Name} timer tick failed.");
            }
        }
    }
}
