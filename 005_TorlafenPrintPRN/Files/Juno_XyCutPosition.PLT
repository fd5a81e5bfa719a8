Placeholder for the maintenance print Juno_XyCutPosition.PLT. This is not a real print.
