// Stand-in for Android's main (UI) thread and its looper: one thread that runs queued work in
// order, with its own SynchronizationContext, so awaits in the app come back to it. The context
// counts the async-void methods still running (the compiler tells it when one starts and ends), so
// the host can know when the app is idle: no queued work, none running, no async void pending.
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace Xamarin.Forms.Platform.Android
{
    public sealed class LinhaPrincipal : SynchronizationContext
    {
        readonly object trinco = new object();
        readonly Queue<Action> fila = new Queue<Action>();
        readonly Thread thread;
        int asyncVoidPendentes;
        int esperas;
        bool aCorrer;

        public LinhaPrincipal()
        {
            thread = new Thread(Ciclo) { Name = "main", IsBackground = true };
            thread.Start();
        }

        // Raised on the main thread with any exception that escapes work run there (on Android it
        // would end the app; here the text screen shows it and the app goes on).
        public event Action<Exception> Excecao;

        public bool EmLinha => Thread.CurrentThread == thread;

        public override void Post(SendOrPostCallback d, object state) => Enfileirar(() => d(state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (EmLinha)
                d(state);
            else
                Executar(() => d(state));
        }

        public override SynchronizationContext CreateCopy() => this;

        public override void OperationStarted() => Interlocked.Increment(ref asyncVoidPendentes);

        public override void OperationCompleted()
        {
            Interlocked.Decrement(ref asyncVoidPendentes);
            // Wakes whoever waits for idle.
            lock (trinco)
                Monitor.PulseAll(trinco);
        }

        // An async void method that awaits the user's answer (an action sheet) does not keep the
        // app busy: the screen is shown so that the user can answer.
        public void ComecarEspera() => Interlocked.Increment(ref esperas);

        public void AcabarEspera() => Interlocked.Decrement(ref esperas);

        public void Enfileirar(Action acao)
        {
            lock (trinco)
            {
                fila.Enqueue(acao);
                Monitor.PulseAll(trinco);
            }
        }

        // Runs the action on the main thread and waits for it to end; its exception comes back here.
        public void Executar(Action acao) => Executar(acao, Timeout.InfiniteTimeSpan);

        // The same, waiting at most the given time for the main thread (false when it did not run
        // the action in time, e.g. because the app blocks it).
        public bool Executar(Action acao, TimeSpan limite)
        {
            if (EmLinha)
            {
                acao();
                return true;
            }
            Exception erro = null;
            var feito = new ManualResetEventSlim();
            Enfileirar(() =>
            {
                try { acao(); }
                catch (Exception e) { erro = e; }
                finally { feito.Set(); }
            });
            if (!feito.Wait(limite))
                return false;
            if (erro != null)
                ExceptionDispatchInfo.Capture(erro).Throw();
            return true;
        }

        public bool Ocioso
        {
            get
            {
                lock (trinco)
                    return fila.Count == 0 && !aCorrer && Volatile.Read(ref asyncVoidPendentes) - Volatile.Read(ref esperas) <= 0;
            }
        }

        // Waits until the app is idle and stays so for a short while (work handed over by another
        // thread lands meanwhile), or the time limit passes. True when idle.
        public bool EsperarOcioso(TimeSpan limite)
        {
            DateTime fim = DateTime.UtcNow + limite;
            while (true)
            {
                lock (trinco)
                {
                    while (!Ocioso)
                    {
                        TimeSpan falta = fim - DateTime.UtcNow;
                        if (falta <= TimeSpan.Zero)
                            return false;
                        Monitor.Wait(trinco, falta < TimeSpan.FromMilliseconds(100) ? falta : TimeSpan.FromMilliseconds(100));
                    }
                }
                Thread.Sleep(60);
                if (Ocioso)
                    return true;
            }
        }

        void Ciclo()
        {
            SetSynchronizationContext(this);
            while (true)
            {
                Action acao;
                lock (trinco)
                {
                    aCorrer = false;
                    Monitor.PulseAll(trinco);
                    while (fila.Count == 0)
                        Monitor.Wait(trinco);
                    acao = fila.Dequeue();
                    aCorrer = true;
                }
                try
                {
                    acao();
                }
                catch (Exception e)
                {
                    if (Excecao == null)
                        Console.Error.WriteLine(e);
                    else
                        Excecao(e);
                }
            }
        }
    }
}
