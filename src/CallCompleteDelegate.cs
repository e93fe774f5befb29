public delegate void CallCompleteDelegate();
