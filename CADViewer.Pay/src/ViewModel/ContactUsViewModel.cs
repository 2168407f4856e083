/*
 * Dialog model for a contact screen: it gives the dialog host a bool Result and a CloseAction
 * through IDialogResultable, plus an image pack path and a caption whose getters return fixed
 * text.
 */
using Torlavex.AppBase;
using Torlavex.AppBase.Account;
using Torlavex.UI;
using System;
using System.Windows;
using System.Windows.Controls;
using HandyControl.Tools.Extension;

namespace CADViewer.Pay.ViewModel
{
    public  class ContactUsViewModel : IDialogResultable<bool>
    {

        private string imgCodePath;
        private string gzhName;
        public bool Result { get; set; }

        public Action CloseAction { get; set; }

        public string img_codePath { get => 
               "/CADViewer.Pay;component/Image/img_code.png";
            set => imgCodePath = value; }

        public string GZHName { 
            get {
                return
                     "扫码关注“晨星软件”";
                     }
            set { gzhName = value; }
                }
    }
}
