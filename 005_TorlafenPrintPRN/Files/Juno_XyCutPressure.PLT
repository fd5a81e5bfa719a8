Placeholder for the maintenance print Juno_XyCutPressure.PLT. This is not a real print.
