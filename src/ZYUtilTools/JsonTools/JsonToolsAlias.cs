//处理层各文件以 JsonTools.CCSSearch 调用
global using JsonTools = ZYUtilTools.JsonTools;
