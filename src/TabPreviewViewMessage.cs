/*
 * Carries an arbitrary Data object and a ParameterType through the messenger. TabPreviewView
 * checks only whether Data is a FileX and ignores Type.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Messaging;

namespace DORREVEX.DF.Presentation.ViewControl
{
    public class TabPreviewViewMessage
    {
        #region property

        object _Data;
        public object Data
        {
            get { return _Data; }
            set { _Data = value; }
        }

        ParameterType _Type;
        public ParameterType Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        #endregion
    }
}
