Placeholder for the maintenance print Catalyst_XyCutPressure.plt. This is not a real print.
