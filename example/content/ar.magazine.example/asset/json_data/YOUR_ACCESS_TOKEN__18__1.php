{"layer_size":0}
