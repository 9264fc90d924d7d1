{
 "layer_size": 2,
 "layer_1": {
  "persian_name": "شماره ۱۷ - بخش اول",
  "version": "1",
  "id": "ds_17_1"
 },
 "layer_2": {
  "persian_name": "شماره ۱۷ - بخش دوم",
  "version": "1",
  "id": "ds_17_2"
 }
}
