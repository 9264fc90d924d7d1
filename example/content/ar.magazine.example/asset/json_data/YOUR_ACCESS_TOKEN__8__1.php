{"layer_size":2,"layer_1":{"persian_name":"الگوی تازه","version":"2","id":"ds_17_2"},"layer_2":{"persian_name":"الگوی شماره ۱۷","version":"1","id":"pattern_17"}}
