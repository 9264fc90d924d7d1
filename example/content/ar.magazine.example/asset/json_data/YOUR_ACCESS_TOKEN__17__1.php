{
 "layer_size": 1,
 "layer_1": {
  "persian_name": "الگوی شماره ۱۷",
  "version": "1",
  "id": "pattern_17"
 }
}
