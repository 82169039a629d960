/*
 * Sends message text to the shared system message log and, once a handler is registered, on to an
 * external observer along with a colour chosen by message type. One lazily created instance holds
 * the observer flag and the handler. Text and Divider both look up the colour from the registry,
 * write the text to the log, then raise the handler if SetMessageEvent has been called. Exceptions
 * in either path are written to the exception log and never reach the caller.
 */
using System;
using System.Drawing;

namespace CatManager.SystemMessageData
    {
        public class SytemMessageData
        {
            /// <summary>
            /// Holds the single instance, created on the first read of Instance and returned by
            /// every later read.
            /// </summary>
            private static SytemMessageData sm_cInstance;

            /// <summary>
            /// Becomes true only in SetMessageEvent, and nothing here resets it. Until then Text
            /// and Divider write to the system log only and skip the handler.
            /// </summary>
            private bool m_bExternalLogObserver;
            /// <summary>
            /// Replaced on each SetMessageEvent call, so only the most recently registered handler
            /// receives messages.
            /// </summary>
            private CatManager.CatEvent.MessageTextEventHandler m_messageTextEvent;

            /******************************************************************************/
            /* Private constructor for singleton class                                    */
            /******************************************************************************/
            private SytemMessageData()
            {
                m_bExternalLogObserver = false;
            }

            #region Public Functions

            /******************************************************************************/
            /* Write text to system message pad without divider                           */
            /******************************************************************************/
            public void Text(string szText, Message message)
            {
                try
                {
                    // The colour is looked up before the log write. If the registry throws,
                    // control jumps to the catch and the text reaches neither the log nor the
                    // observer.
                    Color color = MessageColour(message);
                    
                    SystemMessageLog.SystemMessageLog.Instance.Write(szText);

                    if (m_bExternalLogObserver == true)
                    {
                        CatManager.CatEvent.MessageTextEventArgs messageEventParameter = new CatManager.CatEvent.MessageTextEventArgs(szText, color);
                        // The handler runs synchronously on the caller's thread after the log
                        // write. If it throws, the exception is logged below, but the text is
                        // already in the system log.
                        m_messageTextEvent(this, messageEventParameter);
                    }
                }
                catch (Exception exception)
                {
                    LorbeBex.ExceptionLog.ExceptionLog.Instance.Write("Surf Manager Exception", exception);
                }
            }

            /******************************************************************************/
            /* Write divider line to system message pad                                   */
            /******************************************************************************/
            public void Divider(Message message)
            {
                try
                {
                    Color color = MessageColour(message);

                    // Takes the same path as Text, but with a fixed line of dashes in place of
                    // caller text.
                    string szText = "--------------------------------------------------------------------------------";
                    SystemMessageLog.SystemMessageLog.Instance.Write(szText);

                    if (m_bExternalLogObserver == true)
                    {
                        CatManager.CatEvent.MessageTextEventArgs messageEventParameter = new CatManager.CatEvent.MessageTextEventArgs(szText, color);
                        m_messageTextEvent(this, messageEventParameter);
                    }
                }
                catch (Exception exception)
                {
                    LorbeBex.ExceptionLog.ExceptionLog.Instance.Write("Surf Manager Exception", exception);
                }
            }

            /******************************************************************************/
            /* Colour of a message type, from the message pad colour settings             */
            /******************************************************************************/
            private static Color MessageColour(Message message)
            {
                string szRed = string.Empty;
                string szGreen = string.Empty;
                string szBlue = string.Empty;

                // A Message value outside these three cases leaves all three strings empty. They
                // then fail TryParse and the colour stays black.
                switch (message)
                {
                    case Message.Information:
                        LorbeBex.CatRegistry.CatRegistry.Instance.GetMessagePadInformationColourRed(ref szRed);
                        LorbeBex.CatRegistry.CatRegistry.Instance.GetMessagePadInformationColourGreen(ref szGreen);
                        LorbeBex.CatRegistry.CatRegistry.Instance.GetMessagePadInformationColourBlue(ref szBlue);
                        break;

                    case Message.Warning:
                        LorbeBex.CatRegistry.CatRegistry.Instance.GetMessagePadWarningColourRed(ref szRed);
                        LorbeBex.CatRegistry.CatRegistry.Instance.GetMessagePadWarningColourGreen(ref szGreen);
                        LorbeBex.CatRegistry.CatRegistry.Instance.GetMessagePadWarningColourBlue(ref szBlue);
                        break;

                    case Message.Error:
                        LorbeBex.CatRegistry.CatRegistry.Instance.GetMessagePadErrorColourRed(ref szRed);
                        LorbeBex.CatRegistry.CatRegistry.Instance.GetMessagePadErrorColourGreen(ref szGreen);
                        LorbeBex.CatRegistry.CatRegistry.Instance.GetMessagePadErrorColourBlue(ref szBlue);
                        break;
                }

                // A setting string that does not parse as an integer leaves the colour black,
                // so the text still reaches the system log and the observer.
                Color color = Color.Black;
                int iRed, iGreen, iBlue;
                // Example: settings "255", "0" and "0" give pure red. Color.FromArgb throws
                // ArgumentException for a component outside 0 to 255, such as "300". That
                // exception passes through Text or Divider into their catch, so the message is
                // logged as an exception and not written.
                if (int.TryParse(szRed, out iRed) && int.TryParse(szGreen, out iGreen) && int.TryParse(szBlue, out iBlue))
                    color = Color.FromArgb(iRed, iGreen, iBlue);
                return color;
            }

            #endregion

            #region Public Properties

            /******************************************************************************/
            /* Instance for singleton class                                               */
            /******************************************************************************/
            public static SytemMessageData Instance
            {
                get
                {
                    // The first read builds the instance and later reads reuse it, so the observer
                    // flag and handler are shared by all callers.
                    if (sm_cInstance == null)
                        sm_cInstance = new SytemMessageData();

                    return sm_cInstance;
                }
            }

            /// <summary>
            /// Implicit numbering gives Information 0, Warning 1 and Error 2. MessageColour uses
            /// these values to choose which registry colour settings to read.
            /// </summary>
            public enum Message:int
            {
                Information = 0,
                Warning,
                Error,
            }

            #endregion

            #region Event handling functions

            /******************************************************************************/
            /* Event handler for message received events                                  */
            /******************************************************************************/
            public void SetMessageEvent(CatManager.CatEvent.MessageTextEventHandler messageEvent)
            {
                try
                {
                    m_bExternalLogObserver = true;
                    // Wraps the given handler in a new delegate and replaces any earlier one
                    // rather than adding to it.
                    m_messageTextEvent = new CatManager.CatEvent.MessageTextEventHandler(messageEvent);
                }
                catch (Exception exception)
                {
                    LorbeBex.ExceptionLog.ExceptionLog.Instance.Write("CatManager.SytemMessageData.SetMessageEvent() Error encountered while listening to SystemMessageLog", exception);
                }
            }

            #endregion
        }
    }
