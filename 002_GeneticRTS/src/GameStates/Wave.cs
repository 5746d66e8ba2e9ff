using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Assets;
using GeneticRTS.Elements;

namespace GeneticRTS.GameStates
{
    /// <summary>
    /// The battle: the attackers march on the base while its defenses fire at them. It closes when
    /// no attacker is still on its way or the base is destroyed.
    /// </summary>
    public class Wave : IGameState
    {
        private ReadOnlyCollection<AttackingElement> vAttackers;
        private GameBase hGameBase;
        private int iWaveNumber;
        private Dictionary<AttackingElement, UIProxy> vAttackerProxies;
        private Dictionary<DefendingElement, UIProxy> vDefenseProxies;
        private TextBlock hStatusText;
        private DispatcherTimer hTimer;
        private DateTime hLastTick;

        public Wave(Canvas canvas, Panel panel, ReadOnlyCollection<AttackingElement> attackers, GameBase theBase, int waveNumber) : base(canvas, panel)
        {
            vAttackers = attackers;
            hGameBase = theBase;
            iWaveNumber = waveNumber;

            // draw the defenses and the tower
            vDefenseProxies = new Dictionary<DefendingElement, UIProxy>(hGameBase.Defenses.Count);
            foreach (DefendingElement defense in hGameBase.Defenses)
            {
                vDefenseProxies.Add(defense, new UIProxy(hCanvas, defense.ConstructGraphics(), defense.Position, defense.Rotation));
                defense.Shoot += Defense_Shoot;
            }
            new UIProxy(hCanvas, hGameBase.GetGraphics(), new Point(50, 50));

            // draw the attackers above them, animated
            vAttackerProxies = new Dictionary<AttackingElement, UIProxy>(vAttackers.Count);
            foreach (AttackingElement attacker in vAttackers)
            {
                UIProxy proxy = new UIProxy(hCanvas, attacker.ConstructGraphics(), attacker.Position, attacker.Rotation);
                proxy.Looping = true;
                proxy.Play();
                proxy.PutToForeground();
                vAttackerProxies.Add(attacker, proxy);
                attacker.Died += Attacker_Died;
                attacker.TargetReached += Attacker_TargetReached;
            }

            // init the status text
            hStatusText = new TextBlock();
            hStatusText.Margin = new Thickness(10);
            hStatusText.FontFamily = new FontFamily("Arial black, Arial");
            hStatusText.FontSize = 20;
            hStatusText.FontWeight = FontWeights.DemiBold;
            hStatusPanel.Children.Add(hStatusText);
            UpdateStatus();

            // The timer belongs to the canvas's dispatcher, so every tick runs on the UI thread.
            hTimer = new DispatcherTimer(DispatcherPriority.Normal, hCanvas.Dispatcher);
            hTimer.Interval = TimeSpan.FromMilliseconds(40);
            hTimer.Tick += Timer_Tick;
            hLastTick = DateTime.Now;
            hTimer.Start();
        }

        private void UpdateStatus()
        {
            hStatusText.Text = String.Format(ResourceLoader.LoadString("Game_Wave"), iWaveNumber) + "\n"
                + String.Format(ResourceLoader.LoadString("Game_HitPoints"), hGameBase.HitPoints);
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            DateTime now = DateTime.Now;
            double dSeconds = (now - hLastTick).TotalSeconds;
            hLastTick = now;

            // the defenses reload
            ReadOnlyCollection<DefendingElement> vDefenses = hGameBase.Defenses;
            foreach (DefendingElement defense in vDefenses)
            {
                defense.Update(dSeconds);
            }

            // Dead and arrived attackers stay where they stopped, since the fitness evaluator
            // reads their positions.
            bool fOnItsWay = false;
            foreach (AttackingElement attacker in vAttackers)
            {
                if (attacker.Dead || attacker.IsTargetReached)
                    continue;

                // Typed as GameElement, so the attacker's Interact dispatches to the defense's
                // overload that fires.
                foreach (GameElement defense in vDefenses)
                {
                    attacker.Interact(defense);
                }
                if (attacker.Dead)
                    continue;

                attacker.Update(dSeconds);
                vAttackerProxies[attacker].Update(attacker.Position, attacker.Rotation, dSeconds);
                fOnItsWay = true;
            }

            if (!fOnItsWay || hGameBase.IsDestroyed)
                Close();
        }

        private void Defense_Shoot(DefendingElement source)
        {
            vDefenseProxies[source].Update(source.Position, source.Rotation, 0.0);
        }

        /// <summary>
        /// The wreck goes beneath every living element.
        /// </summary>
        private void Attacker_Died(AttackingElement source, EventArgs e)
        {
            UIProxy proxy = vAttackerProxies[source];
            proxy.Stop();
            proxy.Graphics = source.ConstructWreckGraphics();
            proxy.PutToBackground();
        }

        private void Attacker_TargetReached(AttackingElement source, EventArgs e)
        {
            hGameBase.Hit(source);
            UIProxy proxy = vAttackerProxies[source];
            proxy.Stop();
            proxy.Visible = false;
            UpdateStatus();
        }

        /// <summary>
        /// Stops the battle and unhooks every handler before signalling completion.
        /// </summary>
        private void Close()
        {
            hTimer.Stop();
            hTimer.Tick -= Timer_Tick;
            foreach (DefendingElement defense in hGameBase.Defenses)
            {
                defense.Shoot -= Defense_Shoot;
            }
            foreach (KeyValuePair<AttackingElement, UIProxy> pair in vAttackerProxies)
            {
                pair.Key.Died -= Attacker_Died;
                pair.Key.TargetReached -= Attacker_TargetReached;
                pair.Value.Stop();
            }
            OnReadyToClose(new EventArgs());
        }
    }
}
