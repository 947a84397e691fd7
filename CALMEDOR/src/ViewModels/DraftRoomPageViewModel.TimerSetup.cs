using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Maui.Controls;
using Newtonsoft.Json;
using Plugin.Firebase.CloudMessaging;
using System.Diagnostics;
using CALMEDOR.Communications;
using System.Collections.ObjectModel;
using System.ComponentModel;
using FFImageLoading.Extensions;
using CALMEDOR.Pages;
using CALMEDOR.Services;
using Mopups.Services;
using Mopups.PreBaked.PageModels;

namespace CALMEDOR.ViewModels
{
    public partial class DraftRoomPageViewModel : BaseViewModel, INotifyPropertyChanged
    {
        private async void setupTimerFunctions()
        {
            //Wait for the draft state to start this thread such that we display an "awaiting draft..." message to the draft
            //room user. Checks the draft state every second
            await Task.Run(async () =>
            {
                //To shutdown a task we specify that it stops running this way using a flag.
                if (!keepRunningTimerFunctions)
                {
                    return;
                }
                
                // timerFunctionsStopped stays false while the loop runs, which lets the stop code
                // tell whether polling has ended.
                timerFunctionsStopped = false;
                while (keepRunningTimerFunctions)
                {
                    try
                    {
                        // refreshDraftState is async void and is not awaited, so the one-second
                        // delay runs alongside it; overlap is blocked by DraftStateUpdating.
                        refreshDraftState();
                    }
                    catch (Exception ex) { }
                    await Task.Delay(1000);
                }
                timerFunctionsStopped = true;
            });

            //Here we provide a simple loop for any pending event proessing
            //Process pending draft events in queue
            _ = Task.Run(async () =>
            {
                while (keepRunningTimerFunctions)
                {
                    try
                    {
                        if (DraftEvents.Count > 0)
                        {
                            // Dequeue next draft event
                            DraftRoomMobileVM_DraftRoomEvent evt = null;
                            // TryDequeue suits a concurrent queue; events are handled one at a
                            // time, one per second at most.
                            DraftEvents.TryDequeue(out evt);
                            if (evt != null) { await processDraftRoomEvent(evt); }
                        }
                    }
                    catch (Exception ex) { }
                    await Task.Delay(1000);
                }
            });
        }
    }
}
