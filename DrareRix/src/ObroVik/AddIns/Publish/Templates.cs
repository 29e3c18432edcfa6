/*
 * Holds a list of per-add-in update messages, shaped for XmlSerializer as a template root with
 * repeated message elements. GetMessageByAddinCode returns the message matching a code. When none
 * exists, it adds a stub, passes the whole list and the path from SetFilePath to the save helper,
 * and blocks on the console so the operator can fill the stub in. FillTemplates seeds the list in
 * code with a fixed catalogue of xl- and ol- prefixed add-in codes. SetFilePath should therefore
 * run before any lookup that may create a message, and this container is handed to every message
 * it builds.
 */
using System;
using System.Collections.Generic;
using ObroVik.AddIns.Common;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ObroVik.AddIns.Publish
{
    /// <summary>
    /// Maps the class to a template root element with no namespace; IsNullable false means a null
    /// instance is not written as an xsi:nil root.
    /// </summary>
    [XmlRoot("template", Namespace = "", IsNullable = false)]
    public class Templates : IDeserializationCallback
    {
        /// <summary>
        /// The save path used when GetMessageByAddinCode adds a missing message; only SetFilePath
        /// changes it. As a private field it is not written or read by XmlSerializer, so a loaded
        /// container needs SetFilePath again.
        /// </summary>
        private string filePath = string.Empty;

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor, and Messages starts as an
        /// empty list rather than null, so Find and Add work before any element is read.
        /// </summary>
        public Templates()
        {
            Messages = new List<Message>();
        }

        /// <summary>
        /// Each item is written as a repeated message element directly under the root, with no
        /// wrapping list element.
        /// </summary>
        [XmlElement("message")]
        public List<Message> Messages { get; set; }
                
        #region IDeserializationCallback Members

        /// <summary>
        /// Relinks every message to this container once a formatter that honours
        /// IDeserializationCallback has rebuilt the object graph. It is implemented explicitly, so
        /// it is reachable only through the interface.
        /// </summary>
        void IDeserializationCallback.OnDeserialization(object sender)
        {
            foreach (Message m in Messages)
                m.ParentTemplates = this;
        }

        #endregion

        public Message GetMessageByAddinCode(string addinCode)
        {
            // Find returns the first message whose AddinCode equals the argument, using
            // case-sensitive ordinal comparison. If two entries share a code, the earlier one
            // wins.
            Message message = Messages.Find(item => item.AddinCode == addinCode);

            if (message == null)
            {
                // The stub carries only the code and this container; the console prompt below asks
                // for the rest to be filled in by hand.
                message = new Message(this) { AddinCode = addinCode };
                Messages.Add(message);
                // Saving comes before the prompt so the stub is already in the file the operator
                // is asked to edit. The call receives filePath, so it relies on SetFilePath having
                // run.
                ReadWriteSerializeHelper.SaveToFile(filePath, true, this);
                Console.WriteLine("Warning! New template message was created." + addinCode);
                Console.WriteLine("Please edit message data and rerun publishing. [Press Enter to continue]");
                // Blocks until Enter is pressed. With redirected or closed input, ReadLine returns
                // null at once and the caller goes on with the unedited stub.
                Console.ReadLine();                
            }
            // Either the existing message or the stub just added, so the result is never null.
            return message;
        }
        
        /// <summary>
        /// Appends rather than replaces. Calling it on a loaded or already seeded list adds a
        /// second copy of each entry, and GetMessageByAddinCode keeps returning the earlier copies.
        /// </summary>
        public void FillTemplates()
        {
            // Each entry pairs an add-in code with a user link text whose {0} slot takes a
            // composite format argument, an empty note, and UpdateWhenOkClicked false. It also has
            // a page link and a file link that both carry the same code as a query parameter. This
            // first entry's page link points at a different page from every entry after it.
            this.Messages.Add(new Message(this) { AddinCode = "xl-suite", UserLinkMessage = "Ultimate Suite {0} is now available.", UserNoteMessage = string.Empty, UpdateLinkPage = "https://www.vendor.example/downloads/excel-collection.php?r1=download-update&r2=xl-suite&r3=check-update", UpdateLinkFile = "https://www.vendor.example/files/get.php?addin=xl-suite&f=check-update", UpdateWhenOkClicked = false });
            this.Messages.Add(new Message(this) { AddinCode = "xl-merge-tables-excel", UserLinkMessage = "Merge Tables Wizard {0} is now available.", UserNoteMessage = string.Empty, UpdateLinkPage = "https://www.vendor.example/downloads/registered-users.php?r1=download-update&r2=xl-merge-tables-excel&r3=check-update", UpdateLinkFile = "https://www.vendor.example/files/get.php?addin=xl-merge-tables-excel&f=check-update", UpdateWhenOkClicked = false });
            this.Messages.Add(new Message(this) { AddinCode = "xl-duplicate-remover-excel", UserLinkMessage = "Duplicate Remover {0} is now available.", UserNoteMessage = string.Empty, UpdateLinkPage = "https://www.vendor.example/downloads/registered-users.php?r1=download-update&r2=xl-duplicate-remover-excel&r3=check-update", UpdateLinkFile = "https://www.vendor.example/files/get.php?addin=xl-duplicate-remover-excel&f=check-update", UpdateWhenOkClicked = false });
            this.Messages.Add(new Message(this) { AddinCode = "xl-consolidate-worksheets", UserLinkMessage = "Consolidate Worksheets Wizard {0} is now available.", UserNoteMessage = string.Empty, UpdateLinkPage = "https://www.vendor.example/downloads/registered-users.php?r1=download-update&r2=xl-consolidate-worksheets&r3=check-update", UpdateLinkFile = "https://www.vendor.example/files/get.php?addin=xl-consolidate-worksheets&f=check-update", UpdateWhenOkClicked = false });
            this.Messages.Add(new Message(this) { AddinCode = "xl-combine-rows-wizard", UserLinkMessage = "Combine Rows Wizard {0} is now available.", UserNoteMessage = string.Empty, UpdateLinkPage = "https://www.vendor.example/downloads/registered-users.php?r1=download-update&r2=xl-combine-rows-wizard&r3=check-update", UpdateLinkFile = "https://www.vendor.example/files/get.php?addin=xl-combine-rows-wizard&f=check-update", UpdateWhenOkClicked = false });
            this.Messages.Add(new Message(this) { AddinCode = "xl-cell-cleaner", UserLinkMessage = "Cell Cleaner {0} is now available.", UserNoteMessage = string.Empty, UpdateLinkPage = "https://www.vendor.example/downloads/registered-users.php?r1=download-update&r2=xl-cell-cleaner&r3=check-update", UpdateLinkFile = "https://www.vendor.example/files/get.php?addin=xl-cell-cleaner&f=check-update", UpdateWhenOkClicked = false });
            this.Messages.Add(new Message(this) { AddinCode = "xl-random-generator", UserLinkMessage = "Random Generator {0} is now available.", UserNoteMessage = string.Empty, UpdateLinkPage = "https://www.vendor.example/downloads/registered-users.php?r1=download-update&r2=xl-random-generator&r3=check-update", UpdateLinkFile = "https://www.vendor.example/files/get.php?addin=xl-random-generator&f=check-update", UpdateWhenOkClicked = false });
            this.Messages.Add(new Message(this) { AddinCode = "xl-merge-cells-wizard", UserLinkMessage = "Merge Cells {0} is now available.", UserNoteMessage = string.Empty, UpdateLinkPage = "https://www.vendor.example/downloads/registered-users.php?r1=download-update&r2=xl-merge-cells-wizard&r3=check-update", UpdateLinkFile = "https://www.vendor.example/files/get.php?addin=xl-merge-cells-wizard&f=check-update", UpdateWhenOkClicked = false });
            this.Messages.Add(new Message(this) { AddinCode = "xl-quick-tools", UserLinkMessage = "Quick Tools {0} is now available.", UserNoteMessage = string.Empty, UpdateLinkPage = "https://www.vendor.example/downloads/registered-users.php?r1=download-update&r2=xl-quick-tools&r3=check-update", UpdateLinkFile = "https://www.vendor.example/files/get.php?addin=xl-quick-tools&f=check-update", UpdateWhenOkClicked = false });
            this.Messages.Add(new Message(this) { AddinCode = "xl-random-sorter", UserLinkMessage = "Random Sorter {0} is now available.", UserNoteMessage = string.Empty, UpdateLinkPage = "https://www.vendor.example/downloads/registered-users.php?r1=download-update&r2=xl-random-sorter&r3=check-update", UpdateLinkFile = "https://www.vendor.example/files/get.php?addin=xl-random-sorter&f=check-update", UpdateWhenOkClicked = false });
            this.Messages.Add(new Message(this) { AddinCode = "xl-find-replace", UserLinkMessage = "Advanced Find & Replace {0} is now available.", UserNoteMessage = string.Empty, UpdateLinkPage = "https://www.vendor.example/downloads/registered-users.php?r1=download-update&r2=xl-find-replace&r3=check-update", UpdateLinkFile = "https://www.vendor.example/files/get.php?addin=xl-find-replace&f=check-update", UpdateWhenOkClicked = false });
            this.Messages.Add(new Message(this) { AddinCode = "xl-find-replace", UserLinkMessage = "Advanced Find & Replace {0} is now available.", UserNoteMessage = string.Empty, UpdateLinkPage = "https://www.vendor.example/downloads/registered-users.php?r1=download-update&r2=xl-find-replace&r3=check-update", UpdateLinkFile = "https://www.vendor.example/files/get.php?addin=xl-find-replace&f=check-update", UpdateWhenOkClicked = false });
            this.Messages.Add(new Message(this) { AddinCode = "xl-fuzzy-duplicates-finder", UserLinkMessage = "Fuzzy Duplicate Finder {0} is now available.", UserNoteMessage = string.Empty, UpdateLinkPage = "https://www.vendor.example/downloads/registered-users.php?r1=download-update&r2=xl-fuzzy-duplicates-finder&r3=check-update", UpdateLinkFile = "https://www.vendor.example/files/get.php?addin=xl-fuzzy-duplicates-finder&f=check-update", UpdateWhenOkClicked = false });
            this.Messages.Add(new Message(this) { AddinCode = "xl-split-names", UserLinkMessage = "Split Names {0} is now available.", UserNoteMessage = string.Empty, UpdateLinkPage = "https://www.vendor.example/downloads/registered-users.php?r1=download-update&r2=xl-split-names&r3=check-update", UpdateLinkFile = "https://www.vendor.example/files/get.php?addin=xl-split-names&f=check-update", UpdateWhenOkClicked = false });
            this.Messages.Add(new Message(this) { AddinCode = "xl-split-table-wizard", UserLinkMessage = "Split Table Wizard {0} is now available.", UserNoteMessage = string.Empty, UpdateLinkPage = "https://www.vendor.example/downloads/registered-users.php?r1=download-update&r2=xl-split-table-wizard&r3=check-update", UpdateLinkFile = "https://www.vendor.example/files/get.php?addin=xl-split-table-wizard&f=check-update", UpdateWhenOkClicked = false });
            this.Messages.Add(new Message(this) { AddinCode = "xl-workbook-manager", UserLinkMessage = "Workbook Manager {0} is now available.", UserNoteMessage = string.Empty, UpdateLinkPage = "https://www.vendor.example/downloads/registered-users.php?r1=download-update&r2=xl-workbook-manager&r3=check-update", UpdateLinkFile = "https://www.vendor.example/files/get.php?addin=xl-workbook-manager&f=check-update", UpdateWhenOkClicked = false });
            //outlook
            this.Messages.Add(new Message(this) { AddinCode = "ol-auto-bcc", UserLinkMessage = "Auto BCC/CC {0} is now available.", UserNoteMessage = string.Empty, UpdateLinkPage = "https://www.vendor.example/downloads/registered-users.php?r1=download-update&r2=ol-auto-bcc&r3=check-update", UpdateLinkFile = "https://www.vendor.example/files/get.php?addin=ol-auto-bcc&f=check-update", UpdateWhenOkClicked = false });
            this.Messages.Add(new Message(this) { AddinCode = "ol-template-phrases", UserLinkMessage = "Template Phrases {0} is now available.", UserNoteMessage = string.Empty, UpdateLinkPage = "https://www.vendor.example/downloads/registered-users.php?r1=download-update&r2=ol-template-phrases&r3=check-update", UpdateLinkFile = "https://www.vendor.example/files/get.php?addin=ol-template-phrases&f=check-update", UpdateWhenOkClicked = false });
            this.Messages.Add(new Message(this) { AddinCode = "ol-silent-bcc", UserLinkMessage = "Silent BCC {0} is now available.", UserNoteMessage = string.Empty, UpdateLinkPage = "https://www.vendor.example/downloads/registered-users.php?r1=download-update&r2=ol-silent-bcc&r3=check-update", UpdateLinkFile = "https://www.vendor.example/files/get.php?addin=ol-silent-bcc&f=check-update", UpdateWhenOkClicked = false });
            this.Messages.Add(new Message(this) { AddinCode = "ol-outgoing-email-checker", UserLinkMessage = "Outgoing Email Checker {0} is now available.", UserNoteMessage = string.Empty, UpdateLinkPage = "https://www.vendor.example/downloads/registered-users.php?r1=download-update&r2=ol-outgoing-email-checker&r3=check-update", UpdateLinkFile = "https://www.vendor.example/files/get.php?addin=ol-outgoing-email-checker&f=check-update", UpdateWhenOkClicked = false });
            this.Messages.Add(new Message(this) { AddinCode = "ol-smart-contacts", UserLinkMessage = "Smart Contacts {0} is now available.", UserNoteMessage = string.Empty, UpdateLinkPage = "https://www.vendor.example/downloads/registered-users.php?r1=download-update&r2=ol-smart-contacts&r3=check-update", UpdateLinkFile = "https://www.vendor.example/files/get.php?addin=ol-smart-contacts&f=check-update", UpdateWhenOkClicked = false });
            this.Messages.Add(new Message(this) { AddinCode = "ol-sender-timezone", UserLinkMessage = "Sender's Time Zone {0} is now available.", UserNoteMessage = string.Empty, UpdateLinkPage = "https://www.vendor.example/downloads/registered-users.php?r1=download-update&r2=ol-sender-timezone&r3=check-update", UpdateLinkFile = "https://www.vendor.example/files/get.php?addin=ol-sender-timezone&f=check-update", UpdateWhenOkClicked = false });
        }

        /// <summary>
        /// Sets the file GetMessageByAddinCode writes to, without checking the value. Since
        /// filePath is not serialised, this has to be repeated after each load.
        /// </summary>
        public void SetFilePath(string autoUpdateMessageTemplatesPath)
        {
            filePath = autoUpdateMessageTemplatesPath;
        }
    }
}
