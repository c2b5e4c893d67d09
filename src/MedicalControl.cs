/*
 * Serves as the base panel for patient-specific content: derived panels override OnInitialize and
 * OnSave, set their Title, and report changes through SetState, which raises StateChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dalritor
{
    [ToolboxItem(false)]
    public class MedicalControl : UserControl
    {
        public string Title { get; private set; }
        public int PatientId { get; private set; }
        public MedicalControlState State { get; private set; }

        public event EventHandler StateChanged;

        public MedicalControl()
        {
            Font = new Font("Segoe UI", 10);
            AutoScroll = true;
        }

        public void Initialize(int patientId)
        {
            // OnInitialize runs only when the patient changes; since PatientId starts at 0,
            // calling Initialize(0) on a new control never calls it.
            if (PatientId != patientId)
            {
                PatientId = patientId;
                OnInitialize(patientId);
            }
        }

        protected virtual void OnInitialize(int patientId)
        {
        }

        public void Save()
        {
            OnSave();
        }

        protected virtual void OnSave()
        {
        }

        protected void SetTitle(string title)
        {
            Title = title;
        }

        protected void SetState(MedicalControlState state)
        {
            // Setting the current state again raises no event.
            if (State == state) return;
            State = state;
            StateChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
