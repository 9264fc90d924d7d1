{"layer_size":1,"layer_1":{"persian_name":"شماره ۱۹","version":"1","id":"ds_17_1"}}
