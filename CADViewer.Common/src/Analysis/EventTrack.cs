/*
 * Reports user actions, page views and errors to the analysis service reached through
 * Torlavex.AppBase.AppManager.Current.Analysis. Every method is static and the class holds no
 * state, so calls can be made in any order from anywhere. Each method fixes one event name and a
 * set of parameter keys, packs them into a CustomEventData and hands it to the service's
 * SendEvent. Most Send* methods go through SendCustomEvent, and many of them pass null instead of
 * a parameter set. The Report* methods build the CustomEventData themselves and always fill their
 * keys, using empty strings for omitted arguments. Exceptions also travel through the service's
 * separate exception channel.
 */
using CADViewer.Common.ABTest;
using Torlavex.Analysis.Models;
using System;
using System.IO;

namespace CADViewer.Common.Analysis
{
    /// <summary>
    /// 事件跟踪分析类
    /// </summary>
    public class EventTrack
    {
        /// <summary>
        /// 方法调用统计上报
        /// </summary>
        /// <param name="action">黑匣子需要用到的Action值</param>
        public static void FunctionReport(string eventName, string action)
        {
            // Puts the single action string under the key "Action" and takes the event name from
            // the caller, so one method serves any event that needs only that value.
            SendCustomEvent(eventName, new CustomEventParams
            {
                { "Action", action }
            });
        }

        /// <summary>
        /// 发送自定义事件
        /// </summary>
        /// <param name="eventName">事件名</param>
        /// <param name="param">自定义事件参数</param>
        public static void SendCustomEvent(string eventName, CustomEventParams param)
        {
            // Most Send* methods end up here. The name and parameter set are packed into one
            // CustomEventData for the current AppManager's analysis service. param is passed
            // through as given, so callers that pass null send an event whose Params is null.
            Torlavex.AppBase.AppManager.Current.Analysis.SendEvent(new CustomEventData()
            {
                EventName = eventName,
                Params = param
            });
        }

        /// <summary>
        /// 发送登录成功埋点
        /// </summary>
        /// <param name="isDeviceLogin">是否是设备登录</param>
        public static void SendLoginEvent(bool isDeviceLogin = false)
        {
            // Login is always the constant 1, so each call records one successful login.
            // IsDeviceLogin separates device logins and is false when the caller omits it.
            SendCustomEvent("UserLogin", new CustomEventParams
            {
                { "Login", 1 },
                { "IsDeviceLogin", isDeviceLogin }
            });
        }

        /// <summary>
        /// 发送本地注册回调埋点数据
        /// </summary>
        /// <param name="installTimeStamp"></param>
        public static void SendRegisterEvent(long installTimeStamp)
        {
            // The install time stamp goes out unchanged under active_time as a long. No conversion
            // is done here, so its unit is whatever the caller supplies.
            SendCustomEvent("np_callback_event", new CustomEventParams
            {
                { "active_time", installTimeStamp },
            });
        }

        /// <summary>
        /// 已处理异常封装器
        /// </summary>
        /// <param name="ex"></param>
        public static void SendExceptionEvent(Exception ex)
        {
            // Sends the exception through the analysis service's exception channel rather than as
            // a custom event. Report_Exception calls this first and then also sends a custom
            // event.
            Torlavex.AppBase.AppManager.Current.Analysis.SendExceptionEvent(ex);
        }

        /// <summary>
        /// 发送新建文件埋点
        /// </summary>
        public static void SendCreateNewFileEvent()
        {
            // The parameter set is null, so the event name alone carries the meaning. The other
            // parameterless Send* methods below follow the same pattern.
            SendCustomEvent("CreatNewFile", null);
        }

        /// <summary>
        /// 发送选择文件埋点
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <param name="source">打开来源</param>
        public static void SendSelectCADFileEvent(string fileName, string source)
        {
            // Extension comes from Path.GetExtension and keeps the dot: "plan.dwg" gives ".dwg", a
            // name with no dot gives an empty string, and a null fileName gives null. The full
            // name is sent alongside it.
            SendCustomEvent("SelectCADFile", new CustomEventParams
            {
                { "Source", source },
                { "FileName", fileName },
                { "Extension", Path.GetExtension(fileName) },
            });
        }

        /// <summary>
        /// 发送点击打开文件埋点
        /// </summary>
        /// <param name="source"></param>
        public static void SendClickOpenFileEvent(string source)
        {
            // Unlike SendOpenFileEvent, no file name or extension is sent here, only the source.
            SendCustomEvent("ClickOpenCADFile", new CustomEventParams
            {
                { "Source", source }
            });
        }

        /// <summary>
        /// 发送打开文件埋点
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <param name="source">打开来源</param>
        /// <param name="isSupport">文件是否支持打开</param>
        public static void SendOpenFileEvent(string fileName, string source, bool isSupport = true)
        {
            // IsSupport defaults to true, so a caller must pass false explicitly to record a file
            // that could not be opened. Extension is derived as in SendSelectCADFileEvent.
            SendCustomEvent("OpenCADFile", new CustomEventParams
            {
                { "Source", source },
                { "FileName", fileName },
                { "IsSupport", isSupport },
                { "Extension", Path.GetExtension(fileName) },
            });
        }

        /// <summary>
        /// 发送保存文件埋点
        /// </summary>
        public static void SendSaveFileEvent()
        {
            // Save and save-as are separate parameterless event names, so they are counted apart.
            SendCustomEvent("SaveFile", null);
        }

        /// <summary>
        /// 发送另存为文件埋点
        /// </summary>
        public static void SendSaveAsFileEvent()
        {
            SendCustomEvent("SaveAsFile", null);
        }

        /// <summary>
        /// 发送自定义打印预览埋点
        /// </summary>
        public static void SendCustomPrintPreviewEvent()
        {
            // The two preview events carry no parameters and differ only by name, so the caller
            // picks the one that matches the preview used.
            SendCustomEvent("CustomPrintPreview", null);
        }

        /// <summary>
        /// 发送打印预览埋点
        /// </summary>
        public static void SendPrintPreviewEvent()
        {
            SendCustomEvent("PrintPreview", null);
        }

        /// <summary>
        /// 发送点击编辑按钮埋点
        /// </summary>
        /// <param name="creatorType">编辑器类型（二次开发/底版开发）</param>
        public static void SendClickEditEvent(string creatorType)
        {
            // creatorType is sent as free text under CreatorType. It is not checked against any
            // set of values.
            SendCustomEvent("ClickEdit", new CustomEventParams
            {
                { "CreatorType", creatorType }
            });
        }


        /// <summary>
        /// 发送测量区域埋点
        /// </summary>
        public static void SendAreaMeasureEvent()
        {
            SendCustomEvent("AreaMeasure", null);
        }

        /// <summary>
        /// 发送点击会员埋点
        /// </summary>
        /// <param name="source">点击来源</param>
        public static void SendActiveVipEvent(string source)
        {
            // The source argument is stored under ActionType, not Source. That key is shared by
            // the VIP page, close-retain and points events below.
            SendCustomEvent("ActiveVip", new CustomEventParams
            {
                { "ActionType", source }
            });
        }

        /// <summary>
        /// 发送购买会员弹层显示埋点
        /// </summary>
        /// <param name="source">显示来源</param>
        public static void SendVipPageShowEvent(string source)
        {
            // Uses the same ActionType key as SendActiveVipEvent but a different event name, so
            // showing the page is counted apart from that event.
            SendCustomEvent("VipPage_Show", new CustomEventParams
            {
                { "ActionType", source }
            });
        }

        /// <summary>
        /// 发送关闭挽留页显示埋点
        /// </summary>
        /// <param name="source">显示来源</param> 
        public static void SendVipCloseRetainShowEvent(string source)
        {
            SendCustomEvent("VipCloseRetainShow", new CustomEventParams
            {
                { "ActionType", source }
            });
        }

        /// <summary>
        /// 发送续费按钮点击埋点
        /// </summary>
        public static void SendRenewVipEvent()
        {
            SendCustomEvent("RenewVip", null);
        }

        /// <summary>
        /// 发送关闭购买会员页埋点
        /// </summary>
        public static void SendCloseVipEvent()
        {
            SendCustomEvent("CloseVipPage", null);
        }

        /// <summary>
        /// 发送开通会员M豆打开页面埋点
        /// </summary>
        public static void SendOpenPointsVipEvent(string source)
        {
            // Takes a source under ActionType, while the matching ClosePointsVip event below sends
            // no parameters.
            SendCustomEvent("OpenPointsVip", new CustomEventParams
            {
                { "ActionType", source }
            });
        }

        /// <summary>
        /// 发送关闭会员M豆页面埋点
        /// </summary>
        public static void SendClosePointsVipEvent()
        {
            SendCustomEvent("ClosePointsVip", null);
        }

        /// <summary>
        /// 删除图元事件
        /// </summary>
        public static void SendDeleteEntitiesEvent()
        {
            SendCustomEvent("DeleteEntities", null);
        }

        /// <summary>
        /// 点击撤销工具
        /// </summary>
        public static void SendUndoEvent()
        {
            SendCustomEvent("Undo", null);
        }

        /// <summary>
        /// 点击重做工具
        /// </summary>
        public static void SendRedoEvent()
        {
            SendCustomEvent("Redo", null);
        }

        /// <summary>
        /// 回到首页
        /// </summary>
        public static void SendGoHomePage()
        {
            SendCustomEvent("GoHomePage", null);
        }

        /// <summary>
        /// 发送主界面选项卡被点击事件
        /// </summary>
        public static void SendTabCADEdit()
        {
            // Each main-window tab has its own parameterless event name: Click_TabCADEdit here,
            // with Click_TabPdfConvert and Click_TabImageEdit next to it.
            SendCustomEvent("Click_TabCADEdit", null);
        }
        public static void SendTabPdfConvert()
        {
            SendCustomEvent("Click_TabPdfConvert", null);
        }
        public static void SendTabImageEdit()
        {
            SendCustomEvent("Click_TabImageEdit", null);
        }
        /// <summary>
        /// The toolbar and side-panel variants send the same lowercase "type" key under different
        /// event names. The entry point is therefore recorded by the event name, not by a
        /// parameter.
        /// </summary>
        public static void SendUsePdfConvertByToolBar(string type)
        {
            SendCustomEvent("UsePdfConvertByToolBar", new CustomEventParams
            {
                { "type", type }
            });
        }
        public static void SendUseImageEditByToolBar(string type)
        {
            SendCustomEvent("UseImageEditByToolBar", new CustomEventParams
            {
                { "type", type }
            });
        }
        public static void SendUsePdfConvertBySide(string type)
        {
            SendCustomEvent("UsePdfConvertBySide", new CustomEventParams
             {
                 { "type", type }
             });
        }
        public static void SendUseImageEditBySide(string type)
        {
            SendCustomEvent("UseImageEditBySide", new CustomEventParams
             {
                 { "type", type }
             });
        }
        /// <summary>
        /// Uses the same lowercase "type" key as the toolbar and side-panel events, but under its
        /// own TitleCategory name.
        /// </summary>
        public static void SendTitleCategory(string type)
        {
            SendCustomEvent("TitleCategory", new CustomEventParams
             {
                 { "type", type }
             });
        }

        /// <summary>
        /// 发送支付二维码获取失败埋点
        /// </summary>
        /// <param name="message"></param>
        public static void SendPayQRCodeFailEvent(string message)
        {
            // The failure message is sent verbatim as FailMessage, with no truncation or
            // formatting here.
            SendCustomEvent("PayQRCodeFail", new CustomEventParams
            {
                { "FailMessage", message }
            });
        }

        /// <summary>
        /// 发送用户点击发票按钮埋点
        /// </summary>
        public static void SendInvoiceEvent()
        {
            SendCustomEvent("ClickInvoice", null);
        }

        /// <summary>
        /// 发送发票填写提交埋点
        /// </summary>
        public static void SendInvoiceSubmitEvent(string orderNumber)
        {
            // The order number is sent exactly as given under OrderNumber.
            SendCustomEvent("InvoiceSubmit", new CustomEventParams
            {
                { "OrderNumber", orderNumber }
            });
        }

        /// <summary>
        /// 展示右下角文件关联提示
        /// </summary>
        public static void SendAssociationTipShowEvent()
        {
            // The three association-tip events share the WindowsStart_AssociationTip_ prefix and
            // differ only by the suffix Show, Cancel or Close. None of them carries parameters.
            SendCustomEvent("WindowsStart_AssociationTip_Show", null);
        }

        /// <summary>
        /// 点击右下角文件关联提示取消按钮
        /// </summary>
        public static void SendAssociationTipCancelEvent()
        {
            SendCustomEvent("WindowsStart_AssociationTip_Cancel", null);
        }

        /// <summary>
        /// 点击右下角文件关联提示关闭按钮
        /// </summary>
        public static void SendAssociationTipCloseEvent()
        {
            SendCustomEvent("WindowsStart_AssociationTip_Close", null);
        }

        /// <summary>
        /// 展示右下角优惠推广弹窗
        /// </summary>
        public static void SendBottomRightPromoPopupShowEvent()
        {
            // The promo popup events share the BottomRight_PromoPopup_ prefix with the suffixes
            // Show, Receive and Close. All of them are parameterless.
            SendCustomEvent("BottomRight_PromoPopup_Show", null);
        }

        /// <summary>
        /// 点击领取（右下角优惠推广弹窗）
        /// </summary>
        public static void SendBottomRightPromoPopupReceiveEvent()
        {
            SendCustomEvent("BottomRight_PromoPopup_Receive", null);
        }

        /// <summary>
        /// 点击关闭按钮（右下角优惠推广弹窗）
        /// </summary>
        public static void SendBottomRightPromoPopupCloseEvent()
        {
            SendCustomEvent("BottomRight_PromoPopup_Close", null);
        }

        /// <summary>
        /// 展示提前关闭挽留弹窗
        /// </summary>
        public static void SendAppCloseRetainShowEvent()
        {
            // AppCloseRetain_Show and AppCloseRetain_Close form a pair for the retention popup.
            // AppClose below is a separate event.
            SendCustomEvent("AppCloseRetain_Show", null);
        }

        /// <summary>
        /// 点击关闭按钮（提前关闭挽留弹窗）
        /// </summary>
        public static void SendAppCloseRetainCloseEvent()
        {
            SendCustomEvent("AppCloseRetain_Close", null);
        }

        /// <summary>
        /// 发送应用关闭埋点
        /// </summary>
        public static void SendAppCloseEvent()
        {
            // Distinct from AppCloseRetain_Close: this name is the application close, while that
            // one is the close button on the retention popup.
            SendCustomEvent("AppClose", null);
        }

        /// <summary>
        /// Builds the same CustomEventData as SendCustomEvent from a name and a ready-made
        /// parameter set. pairs goes out as given, null included.
        /// </summary>
        public static void ReportCustomEvent(string eventName, CustomEventParams pairs)
        {
            Torlavex.AppBase.AppManager.Current.Analysis.SendEvent(new CustomEventData()
            {
                EventName = eventName,
                Params = pairs
            });
        }

        /// <summary>
        /// Takes key-value pairs as a params array, so callers can list pairs inline without
        /// building a CustomEventParams themselves.
        /// </summary>
        public static void SendEvent(string eventName, params System.Collections.Generic.KeyValuePair<string, object>[] pairs)
        {
            // 构造领域模型对象
            var eventData = new CustomEventData
            {
                EventName = eventName,
                Params = new CustomEventParams()
            };

            // A call with no pairs gives an empty array, not null, so this check matters only for
            // an explicit null. In every case Params is a new set, never null, unlike
            // SendCustomEvent callers that pass null.
            if (pairs != null)
            {
                foreach (var keyValuePair in pairs)
                {
                    // Values are written through the indexer in array order. The event carries
                    // whatever the parameter set holds after the last write.
                    eventData.Params[keyValuePair.Key] = keyValuePair.Value;
                }
            }

            // 发送自定义事件
            Torlavex.AppBase.AppManager.Current.Analysis.SendEvent(eventData);
        }

        /// <summary>
        /// actionType defaults to "", so a call with no argument still sends the ActionType key
        /// with an empty value.
        /// </summary>
        public static void Report_FileAssociationTip(string actionType = "")
        {
            Torlavex.AppBase.AppManager.Current.Analysis.SendEvent(new CustomEventData()
            {
                EventName = "FileAssociationTip",
                Params = new CustomEventParams
                {
                    ["ActionType"] = actionType
                }
            });
        }

        public static void ReportButtonClick(string location = "", string actionType = "")
        {
            // Both keys are always sent, with empty strings for omitted arguments. The key strings
            // are exactly what the analysis side receives, so changing one splits the reported
            // data.
            Torlavex.AppBase.AppManager.Current.Analysis.SendEvent(new CustomEventData()
            {
                EventName = "Button_Click",
                Params = new CustomEventParams
                {
                    ["Loaction"] = location,
                    ["ActionType"] = actionType
                }
            });
        }

        public static void Report_ConverterButtonClick(string actionType = "")
        {
            // Sends only ActionType. No conversion type is included, unlike the Converter_* events
            // below.
            Torlavex.AppBase.AppManager.Current.Analysis.SendEvent(new CustomEventData()
            {
                EventName = "ConverterButtonClick",
                Params = new CustomEventParams
                {
                    ["ActionType"] = actionType
                }
            });
        }

        /// <summary>
        /// PageName has no default and is sent as given. location defaults to "" and uses the same
        /// key spelling as ReportButtonClick.
        /// </summary>
        public static void ReportLoadPage(string PageName, string location = "")
        {
            Torlavex.AppBase.AppManager.Current.Analysis.SendEvent(new CustomEventData()
            {
                EventName = "PageLoad",
                Params = new CustomEventParams
                {
                    ["PageName"] = PageName,
                    ["Loaction"] = location
                }
            });
        }

        public static void ReportFunctionType(string Type)
        {
            // Type is sent as given under the capitalized key Type. ReportFileLocation uses the
            // same key under FileLocationType, so only the event name tells the two apart.
            Torlavex.AppBase.AppManager.Current.Analysis.SendEvent(new CustomEventData()
            {
                EventName = "FunctionType",
                Params = new CustomEventParams
                {
                    ["Type"] = Type
                }
            });
        }

        public static void ReportFileLocation(string Type)
        {
            Torlavex.AppBase.AppManager.Current.Analysis.SendEvent(new CustomEventData()
            {
                EventName = "FileLocationType",
                Params = new CustomEventParams
                {
                    ["Type"] = Type
                }
            });
        }

        public static void Report_ConverterAddFile(string convertType, string State, string Reason = "", string ex = "")
        {
            // State must be given. Reason and ex default to "" but are still sent, so every event
            // carries all four keys. ex is text, so callers pass a message rather than an
            // Exception object.
            Torlavex.AppBase.AppManager.Current.Analysis.SendEvent(new CustomEventData()
            {
                EventName = "Converter_AddFile",
                Params = new CustomEventParams
                {
                    ["ConvertType"] = convertType,
                    ["State"] = State,
                    ["Reason"] = Reason,
                    ["Exception"] = ex
                }
            });
        }

        public static void Report_TopChangeConvertType(string convertType)
        {
            // Top_ChangeConvertType and Converter_ChangeConvertType carry the same single key, and
            // only the event name separates the two.
            Torlavex.AppBase.AppManager.Current.Analysis.SendEvent(new CustomEventData()
            {
                EventName = "Top_ChangeConvertType",
                Params = new CustomEventParams
                {
                    ["ConvertType"] = convertType
                }
            });
        }

        public static void Report_ChangeConvertType(string convertType)
        {
            Torlavex.AppBase.AppManager.Current.Analysis.SendEvent(new CustomEventData()
            {
                EventName = "Converter_ChangeConvertType",
                Params = new CustomEventParams
                {
                    ["ConvertType"] = convertType
                }
            });
        }

        public static void Report_OpenFile(string FileType, string course, string State, string Reason = "", string ex = "")
        {
            // The course argument is sent under the capitalized key Course. State is required, and
            // Reason and ex default to "", so all five keys are always present.
            Torlavex.AppBase.AppManager.Current.Analysis.SendEvent(new CustomEventData()
            {
                EventName = "OpenFile",
                Params = new CustomEventParams
                {
                    ["FileType"] = FileType,
                    ["Course"] = course,
                    ["State"] = State,
                    ["Reason"] = Reason,
                    ["Exception"] = ex
                }
            });
        }

        public static void Report_ConvertProcess(string convertType, string ActionType, string state = "", string reason = "", string ex = "")
        {
            // Only convertType and ActionType are required. state, reason and ex default to "" and
            // are always sent, so the event has all five keys.
            Torlavex.AppBase.AppManager.Current.Analysis.SendEvent(new CustomEventData()
            {
                EventName = "Converter_ConvertProcess",
                Params = new CustomEventParams
                {
                    ["ConvertType"] = convertType,
                    ["ActionType"] = ActionType,
                    ["State"] = state,
                    ["Reason"] = reason,
                    ["Exception"] = ex
                }
            });
        }

        public static void Report_UserInfoPopup()
        {
            // Passes a fixed page name as PageName and leaves location at its default, so the
            // location key goes out empty.
            ReportLoadPage("个人中心");
        }

        public static void Report_VipPageLoad(string pageType)
        {
            // Sends pageType under PageType, under a separate event name from the PageLoad events
            // that ReportLoadPage sends.
            Torlavex.AppBase.AppManager.Current.Analysis.SendEvent(new CustomEventData()
            {
                EventName = "VipPageLoad",
                Params = new CustomEventParams
                {
                    ["PageType"] = pageType
                }
            });
        }

        public static void Report_OpenVipWhenClose(string pageType)
        {
            // Uses the same PageType key as Report_VipPageLoad, but under CloseReten_PageLoad, so
            // these are counted apart from VipPageLoad.
            Torlavex.AppBase.AppManager.Current.Analysis.SendEvent(new CustomEventData()
            {
                EventName = "CloseReten_PageLoad",
                Params = new CustomEventParams
                {
                    ["PageType"] = pageType
                }
            });
        }

        public static void Report_NewFileTip(string ActionType)
        {
            // ActionType is passed as ReportLoadPage's location, so it is reported under that
            // method's location key, not under ActionType.
            ReportLoadPage("新文件提示弹窗", ActionType);
        }

        public static void Report_Exception(Exception ex, string source = "")
        {
            // Each call sends two events: first the exception itself through the exception
            // channel, then a custom Exception event with the location and message.
            SendExceptionEvent(ex);
            // ex must not be null, because ex.Message is read here. Only the message is sent in
            // this event, and source defaults to "".
            Torlavex.AppBase.AppManager.Current.Analysis.SendEvent(new CustomEventData()
            {
                EventName = "Exception",
                Params = new CustomEventParams
                {
                    ["Location"] = source,
                    ["ExMessage"] = ex.Message
                }
            });
        }

        /// <summary>
        /// This uses the same keys as Report_AddFiles under its own event name, so drags and adds
        /// are counted apart. Any change to the key set needs to be made in both.
        /// </summary>
        public static void Report_DragFiles(string convertType, string ActionType)
        {
            Torlavex.AppBase.AppManager.Current.Analysis.SendEvent(new CustomEventData()
            {
                EventName = "DragFiles",
                Params = new CustomEventParams
                {
                    ["ConvertType"] = convertType,
                    ["ActionType"] = ActionType
                }
            });
        }

        public static void Report_FileConversion(string convertType, string ActionType)
        {
            // FileConversion uses the same two keys as DragFiles and AddFiles. Only the event name
            // differs.
            Torlavex.AppBase.AppManager.Current.Analysis.SendEvent(new CustomEventData()
            {
                EventName = "FileConversion",
                Params = new CustomEventParams
                {
                    ["ConvertType"] = convertType,
                    ["ActionType"] = ActionType
                }
            });
        }

        public static void Report_ConversionSuccessRate(string convertType, string Statistics)
        {
            // The event goes out as ConversionStatistics, not under the method's name. Statistics
            // is a string the caller has already formatted, and no counting happens here.
            Torlavex.AppBase.AppManager.Current.Analysis.SendEvent(new CustomEventData()
            {
                EventName = "ConversionStatistics",
                Params = new CustomEventParams
                {
                    ["ConvertType"] = convertType,
                    ["Statistics"] = Statistics
                }
            });
        }

        /// <summary>
        /// This uses the same keys as Report_DragFiles.
        /// </summary>
        public static void Report_AddFiles(string convertType, string ActionType)
        {
            Torlavex.AppBase.AppManager.Current.Analysis.SendEvent(new CustomEventData()
            {
                EventName = "AddFiles",
                Params = new CustomEventParams
                {
                    ["ConvertType"] = convertType,
                    ["ActionType"] = ActionType
                }
            });
        }

        public static void Report_UsageFunctions(string FeaturesName)
        {
            // The feature name is sent as given under FeaturesName, one event per call with no
            // aggregation here.
            Torlavex.AppBase.AppManager.Current.Analysis.SendEvent(new CustomEventData()
            {
                EventName = "UsageFunctions",
                Params = new CustomEventParams
                {
                    ["FeaturesName"] = FeaturesName
                }
            });
        }
    }
}
