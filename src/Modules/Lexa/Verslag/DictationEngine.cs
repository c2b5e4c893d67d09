using System;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Speech.Recognition;

namespace Dalritor.Modules.Lexa.Verslag
{
    /// <summary>
    /// Free dictation through the system speech recogniser (System.Speech) on the default audio
    /// input. Where there is none (no recogniser for the culture, no microphone, or a runtime
    /// without System.Speech such as Mono), Available is false and Unavailable says why. Only Open
    /// touches System.Speech, so this class loads on any runtime.
    /// </summary>
    public sealed class DictationEngine : IDisposable
    {
        public event Action<string> Recognized;
        public event Action<string> Unavailable;

        private readonly string cultureName;
        private IDisposable engine;
        private Action start, stop;
        private string reason;

        public DictationEngine(string cultureName)
        {
            this.cultureName = cultureName;
        }

        /// <summary>Opens the recogniser on first use; when there is none, raises Unavailable with the reason.</summary>
        public bool Available
        {
            get
            {
                if (engine == null && reason == null)
                {
                    try { Open(); }
                    catch (Exception ex) when (ex is FileNotFoundException || ex is TypeLoadException || ex is NotImplementedException)
                    {
                        reason = "Dictation is unavailable: no speech recogniser on this computer. Type the notes instead.";
                    }
                    catch (Exception ex)
                    {
                        reason = "Dictation is unavailable: " + ex.Message;
                    }
                }
                if (engine == null) Unavailable?.Invoke(reason);
                return engine != null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Open()
        {
            var sre = string.IsNullOrEmpty(cultureName)
                ? new SpeechRecognitionEngine()
                : new SpeechRecognitionEngine(new CultureInfo(cultureName));
            try
            {
                sre.SetInputToDefaultAudioDevice();
                sre.LoadGrammar(new DictationGrammar());
            }
            catch
            {
                sre.Dispose();
                throw;
            }
            sre.SpeechRecognized += (s, e) => Recognized?.Invoke(e.Result.Text);
            sre.RecognizeCompleted += (s, e) => { if (e.Error != null) Unavailable?.Invoke("Dictation stopped: " + e.Error.Message); };
            start = () => sre.RecognizeAsync(RecognizeMode.Multiple);
            stop = () => sre.RecognizeAsyncCancel();
            engine = sre;
        }

        public void Start()
        {
            start?.Invoke();
        }

        public void Stop()
        {
            stop?.Invoke();
        }

        public void Dispose()
        {
            engine?.Dispose();
            engine = null;
        }
    }
}
