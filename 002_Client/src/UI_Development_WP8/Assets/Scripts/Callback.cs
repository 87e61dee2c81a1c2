public delegate void Callback();
