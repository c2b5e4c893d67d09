namespace Dalritor
{
    using global::Dalritor.Theme;
    using global::Dalritor.Theme.Controls;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Puts modern chrome onto the agenda form. Every legacy control that gets a modern
    /// replacement is hidden, and the replacement forwards its clicks to the legacy
    /// control, so all of the host's existing handlers keep working unchanged.
    /// </summary>
    internal static class AgendaLayout
    {
        // ---------------- top toolbar ----------------

        public sealed class Toolbar
        {
            public System.Windows.Forms.Panel Bar;
            public ModernComboBox BookPicker;

            internal System.Windows.Forms.Panel LeftHost;
            internal System.Action Relayout;
        }

        /// <summary>
        /// Builds the top bar: a date-shift pill cluster (6 months / 1 month / 7 days / 1 day
        /// back, Today, and the same forward) centred on the calendar, plus a Refresh pill
        /// pinned on the right. When the bar is too narrow the 6-month pills are hidden
        /// first, then the 1-month pills.
        /// </summary>
        public static Toolbar BuildToolbar(
            System.Windows.Forms.Form form,
            System.Windows.Forms.Control calendar,
            Button previous6MonthsButton, Button previousMonthButton, Button previous7DaysButton,
            Button previousDayButton, Button todayButton, Button refreshButton,
            Button nextDayButton, Button next7DaysButton, Button nextMonthButton,
            Button next6MonthsButton)
        {
            var bar = new System.Windows.Forms.Panel
            {
                Dock = System.Windows.Forms.DockStyle.Top,
                Height = 64,
                BackColor = ThemeManager.Paper,
                Padding = new System.Windows.Forms.Padding(0)
            };
            bar.Paint += (s, e) =>
            {
                using (var line = new System.Drawing.Pen(ThemeManager.Line))
                    e.Graphics.DrawLine(line, 0, bar.Height - 1, bar.Width, bar.Height - 1);
            };

            // Mirror-only legacy handlers: hidden, reached through FireLegacy that
            // temporarily unhides for PerformClick.
            foreach (var b in new[] {
                previous6MonthsButton, previousMonthButton, previous7DaysButton,
                previousDayButton, todayButton, refreshButton, nextDayButton,
                next7DaysButton, nextMonthButton, next6MonthsButton })
            {
                // The legacy buttons are only hidden, never removed, so their handlers stay
                // attached and FireLegacy can still reach them.
                if (b != null) b.Visible = false;
            }

            // date-shift cluster: 1d / 7d / month trios, narrowest combination that fits.
            var cluster = new System.Windows.Forms.FlowLayoutPanel
            {
                AutoSize = true,
                AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink,
                FlowDirection = System.Windows.Forms.FlowDirection.LeftToRight,
                WrapContents = false,
                BackColor = System.Drawing.Color.Transparent,
                Anchor = System.Windows.Forms.AnchorStyles.None
            };
            var p6mBack = SmallPill("« 6m", previous6MonthsButton, 66);
            var p1mBack = SmallPill("‹ 1m", previousMonthButton, 60);
            var p7dBack = SmallPill("« 7d", previous7DaysButton, 62);
            var p1dBack = SmallPill("‹ 1d", previousDayButton, 58);
            var todayPill = new PillButton
            {
                Text = "Today",
                Primary = true,
                GlyphName = "calendar",
                Margin = new System.Windows.Forms.Padding(10),
                Size = new System.Drawing.Size(108, 34)
            };
            Forward(todayPill, todayButton);
            var n1dFwd = SmallPill("1d ›", nextDayButton, 58);
            var n7dFwd = SmallPill("7d »", next7DaysButton, 62);
            var n1mFwd = SmallPill("1m ›", nextMonthButton, 60);
            var n6mFwd = SmallPill("6m »", next6MonthsButton, 66);
            var monthGapBack = Spacer(10);
            var monthGapFwd = Spacer(10);

            // outermost pills are hidden first: 6m, then 1m; 7d/1d always stay.
            cluster.Controls.Add(p6mBack);
            cluster.Controls.Add(p1mBack);
            cluster.Controls.Add(monthGapBack);
            cluster.Controls.Add(p7dBack);
            cluster.Controls.Add(p1dBack);
            cluster.Controls.Add(todayPill);
            cluster.Controls.Add(n1dFwd);
            cluster.Controls.Add(n7dFwd);
            cluster.Controls.Add(monthGapFwd);
            cluster.Controls.Add(n1mFwd);
            cluster.Controls.Add(n6mFwd);
            bar.Controls.Add(cluster);

            var refresh = new PillButton
            {
                Text = "Refresh",
                Primary = false,
                Size = new System.Drawing.Size(96, 34),
                Anchor = System.Windows.Forms.AnchorStyles.Right
            };
            SetTip(refresh, "Refresh");
            Forward(refresh, refreshButton);
            bar.Controls.Add(refresh);
            refresh.BringToFront();

            var tb = new Toolbar { Bar = bar };
            bool laying = false;

            // one-shot relayout only: runs once per real geometry change (width/height,
            // calendar resize, load). No periodic timer, no focus-driven relayout.
            Action relayout = () =>
            {
                // Guards against re-entry: moving or resizing the cluster and refresh pill can
                // raise SizeChanged on the cluster or bar, which calls relayout again while it is
                // still running.
                if (laying) return;
                laying = true;
                try
                {
                    // refresh pill stays pinned top-right at all times, never moves.
                    refresh.Left = bar.Width - refresh.Width - 16;
                    refresh.Top = (bar.Height - refresh.Height) / 2;

                    // Without a book picker, the cluster may start 16px from the bar's left edge.
                    // With one, it keeps a 12px gap after the picker host.
                    int hostRight = tb.LeftHost != null ? tb.LeftHost.Right + 12 : 16;
                    int availRight = refresh.Left - 12;
                    // W includes margins, because the FlowLayoutPanel reserves Margin around each
                    // pill. Spacers have zero margin, so their plain Width is used.
                    int trio = W(p7dBack) + W(p1dBack) + W(todayPill) + W(n1dFwd) + W(n7dFwd);
                    int monthBoth = W(p1mBack) + W(n1mFwd) + monthGapBack.Width + monthGapFwd.Width;
                    int sax = W(p6mBack) + W(n6mFwd);
                    int availCenter = availRight - hostRight;
                    // The cluster has three widths: core only, core plus the 1-month pills and
                    // gaps, and all of that plus the 6-month pills. For example, with the current
                    // widths the core is 64+64+128+64+68 = 388 and the month part is 66+66+10+10 =
                    // 152. The 6-month pills therefore need 388+152+144 = 684 pixels of free
                    // space.
                    bool showSax = availCenter >= trio + monthBoth + sax;
                    bool showMonths = availCenter >= trio + monthBoth;

                    p6mBack.Visible = n6mFwd.Visible = showSax;
                    p1mBack.Visible = n1mFwd.Visible = showMonths;
                    monthGapBack.Visible = monthGapFwd.Visible = showMonths;

                    // Forces the auto-sized cluster to measure itself now, so cluster.Width below
                    // reflects the visibility changes just made.
                    cluster.PerformLayout();
                    // centre on the calendar column when there is one, else on the bar.
                    int target = bar.Width / 2;
                    if (calendar != null && calendar.Width > 0)
                        target = calendar.Left + calendar.Width / 2 - bar.Left;
                    int ideal = target - cluster.Width / 2;
                    // Centres on the target, but never lets the cluster run into the refresh pill.
                    int clusterLeft = System.Math.Min(ideal, availRight - cluster.Width);
                    // Applied after the Min, so the left host area wins when both limits cannot be
                    // met. The cluster may then overlap the refresh pill instead of the book
                    // picker.
                    cluster.Left = System.Math.Max(hostRight, clusterLeft);
                    cluster.Top = (bar.Height - cluster.Height) / 2;
                }
                finally { laying = false; }
            };

            tb.Relayout = relayout;
            bar.SizeChanged += (s, e) => relayout();
            // Any change in the cluster's own size also triggers a relayout. The laying flag keeps
            // the resize that relayout causes from looping.
            cluster.SizeChanged += (s, e) => relayout();
            bar.HandleCreated += (s, e) => relayout();
            // recentre when the calendar column changes size.
            if (calendar != null) calendar.SizeChanged += (s, e) => relayout();

            // Added and then brought to front, so the bar docks ahead of the controls already on
            // the form.
            form.Controls.Add(bar);
            bar.BringToFront();
            // The first layout runs immediately. HandleCreated runs it again once the real size is
            // known.
            relayout();
            return tb;
        }

        /// <summary>
        /// Fills the left side of the top bar: an "Agenda" label and a single-select
        /// <see cref="ModernComboBox"/> with the book names, preselecting
        /// <paramref name="currentBookId"/>. Picking calls <paramref name="onPickId"/> with
        /// the matching entry of <paramref name="ids"/>. If <paramref name="onMultiToggle"/>
        /// is supplied, a compact "Multi" toggle pill sits next to the combo. Does nothing
        /// unless there are at least two books and the lists match in length.
        /// </summary>
        public static void AttachBookPicker(
            Toolbar toolbar, IList<string> names, IList<int> ids, int currentBookId,
            Action<int> onPickId,
            Action<bool> onMultiToggle = null)
        {
            // Book names and ids are paired by index. A count mismatch would send the wrong id, so
            // the picker is skipped entirely.
            if (toolbar == null || toolbar.Bar == null || names == null || ids == null
                || names.Count < 2 || names.Count != ids.Count) return;

            var host = new System.Windows.Forms.Panel
            {
                AutoSize = false,
                Size = new System.Drawing.Size(onMultiToggle != null ? 320 : 232, 34),
                BackColor = System.Drawing.Color.Transparent,
                Anchor = System.Windows.Forms.AnchorStyles.Left
            };
            var label = new System.Windows.Forms.Label
            {
                Text = "Agenda",
                AutoSize = false,
                Size = new System.Drawing.Size(56, 34),
                Location = new System.Drawing.Point(0, 0),
                Font = new System.Drawing.Font("Segoe UI Semibold", 9f),
                ForeColor = ThemeManager.InkSoft,
                TextAlign = System.Drawing.ContentAlignment.MiddleLeft
            };
            host.Controls.Add(label);

            var picker = new ModernComboBox { Size = new System.Drawing.Size(172, 30), Location = new System.Drawing.Point(58, 2) };
            // Falls back to the first book when currentBookId matches none of the ids. With
            // duplicate ids, the last match wins.
            int selected = 0;
            for (int i = 0; i < names.Count; i++)
            {
                picker.Items.Add(names[i]);
                if (ids[i] == currentBookId) selected = i;
            }
            // Set before the handler is attached, so the initial selection does not call onPickId.
            picker.SelectedIndex = selected;
            picker.SelectedIndexChanged += (s, e) =>
            {
                int ix = picker.SelectedIndex;
                // Ignores a cleared selection, which has index -1.
                if (ix >= 0 && ix < ids.Count && onPickId != null) onPickId(ids[ix]);
            };
            host.Controls.Add(picker);

            if (onMultiToggle != null)
            {
                // compact toggle pill to the right of the combo
                var multi = new PillButton
                {
                    Text = "▦ Multi",
                    Primary = false,
                    Size = new System.Drawing.Size(78, 30),
                    Location = new System.Drawing.Point(236, 2)
                };
                // The toggle state lives only in this closure and starts off. It does not read the
                // host's current multi state.
                bool on = false;
                multi.Click += (s, e) =>
                {
                    on = !on;
                    multi.Primary = on;
                    multi.Invalidate();
                    onMultiToggle(on);
                };
                host.Controls.Add(multi);
            }

            toolbar.BookPicker = picker;
            toolbar.Bar.Controls.Add(host);
            host.BringToFront();

            Action pos = () =>
            {
                host.Left = 16;
                host.Top = (toolbar.Bar.Height - host.Height) / 2;
            };
            toolbar.Bar.SizeChanged += (s, e) => pos();
            toolbar.Bar.HandleCreated += (s, e) => pos();
            pos();
            // Recorded before Relayout, so the date cluster immediately moves right of the picker
            // host.
            toolbar.LeftHost = host;
            // Null when the toolbar was not created by BuildToolbar.
            toolbar.Relayout?.Invoke();
        }

        /// <returns>A styled 34-high pill mirroring the given legacy button at the given width.</returns>
        private static PillButton SmallPill(string text, System.Windows.Forms.Button source, int width)
        {
            var pill = new PillButton
            {
                Text = text,
                Primary = false,
                GlyphName = null,
                Margin = new System.Windows.Forms.Padding(3, 10, 3, 10),
                Size = new System.Drawing.Size(width, 34),
                CornerRadius = 17,
                Font = new System.Drawing.Font("Segoe UI Semibold", 9f)
            };
            Forward(pill, source);
            return pill;
        }

        private static System.Windows.Forms.Control Spacer(int width)
        {
            return new System.Windows.Forms.Panel
            {
                Width = width,
                Height = 1,
                Margin = System.Windows.Forms.Padding.Empty,
                BackColor = System.Drawing.Color.Transparent
            };
        }

        // ---------------- appointment info panel ----------------

        /// <summary>
        /// Builds a right-docked column with the appointment actions, a patient card, a
        /// contact card, the last-appointments list and Print/Cancelled pills. The original
        /// detail controls are reparented (not rebuilt), so the host keeps filling the same
        /// controls; the original group boxes and buttons are hidden.
        /// </summary>
        public static void BuildContextPanel(
            System.Windows.Forms.Form form, System.Windows.Forms.Control calendar,
            Button newAppointmentButton, Button newPatientButton, Button printButton,
            Button cancelledAppointmentsButton,
            GroupBox appointmentGroupBox, GroupBox lastPatientsGroupBox, System.Windows.Forms.ListBox patientsListBox,
            System.Windows.Forms.Label patientNameLabel, System.Windows.Forms.Label dateOfBirthLabel,
            System.Windows.Forms.LinkLabel emailLabel, System.Windows.Forms.Label phoneNumberLabel,
            System.Windows.Forms.LinkLabel mobileNumberLabel, System.Windows.Forms.Label balanceLabel,
            System.Windows.Forms.PictureBox genderPictureBox,
            out AvatarControl avatar)
        {
            // fixed-width column docked to the window's right edge.
            var panel = new System.Windows.Forms.Panel
            {
                Dock = System.Windows.Forms.DockStyle.Right,
                Width = 300,
                BackColor = ThemeManager.Paper,
                Padding = new System.Windows.Forms.Padding(14, 12, 14, 12),
                AutoScroll = true
            };

            // Content width is the panel width minus the 14px left and 14px right padding: 300 -
            // 28 = 272.
            int inner = 300 - 28;

            // main appointment action, larger than the rest.
            var newAppt = new PillButton
            {
                Text = "New appointment",
                Primary = true,
                GlyphName = "plus",
                Size = new System.Drawing.Size(inner, 46),
                Location = new System.Drawing.Point(0, 0)
            };
            Forward(newAppt, newAppointmentButton);

            var newPt = new PillButton
            {
                Text = "New patient",
                Primary = false,
                GlyphName = "user",
                Size = new System.Drawing.Size(inner, 40),
                Location = new System.Drawing.Point(0, newAppt.Bottom + 8)
            };
            Forward(newPt, newPatientButton);

            // patient identity card: the original name, birth-date and gender controls are
            // moved in, so the host keeps updating them.
            var patientCard = new CardPanel
            {
                Location = new System.Drawing.Point(0, newPt.Bottom + 14),
                Size = new System.Drawing.Size(inner, 96)
            };
            // Created here and returned to the caller through the out parameter. Nothing in this
            // method fills NameSource beyond the empty default.
            avatar = new AvatarControl
            {
                Size = new System.Drawing.Size(52, 52),
                Location = new System.Drawing.Point(14, 22),
                NameSource = "",
                RingColor = ThemeManager.Petrol
            };
            patientCard.Controls.Add(avatar);

            // The original label is moved, not copied, so the host's existing updates now appear
            // on the card. The placeholder text holds only until the host writes to it.
            Reparent(patientNameLabel, patientCard);
            patientNameLabel.Visible = true;
            patientNameLabel.Text = "No patient selected";
            patientNameLabel.Font = new System.Drawing.Font("Segoe UI Semibold", 11f, System.Drawing.FontStyle.Bold);
            patientNameLabel.ForeColor = ThemeManager.Ink;
            patientNameLabel.AutoSize = false;
            patientNameLabel.AutoEllipsis = true;
            patientNameLabel.Location = new System.Drawing.Point(78, 24);
            patientNameLabel.Size = new System.Drawing.Size(inner - 92, 26);
            patientNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            Reparent(dateOfBirthLabel, patientCard);
            dateOfBirthLabel.Font = new System.Drawing.Font("Segoe UI", 8.75f);
            dateOfBirthLabel.ForeColor = ThemeManager.InkSoft;
            dateOfBirthLabel.Location = new System.Drawing.Point(78, 52);
            dateOfBirthLabel.Size = new System.Drawing.Size(inner - 92, 20);
            dateOfBirthLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            Reparent(genderPictureBox, patientCard);
            genderPictureBox.Location = new System.Drawing.Point(56, 56);
            genderPictureBox.BackColor = System.Drawing.Color.Transparent;

            // contact card rows mirror email / phone / mobile
            var contactCard = new CardPanel
            {
                Location = new System.Drawing.Point(0, patientCard.Bottom + 12),
                Size = new System.Drawing.Size(inner, 136),
                Section = "Contact"
            };
            LayoutContactRow(contactCard, emailLabel, "E-mail", 0, inner);
            LayoutContactRow(contactCard, phoneNumberLabel, "Phone", 1, inner);
            LayoutContactRow(contactCard, mobileNumberLabel, "Mobile", 2, inner);

            // appointment list card: the original list box is moved in below the header,
            // leaving 16px gutters and room for the card's shadow.
            var listCard = new CardPanel
            {
                Location = new System.Drawing.Point(0, contactCard.Bottom + 12),
                Size = new System.Drawing.Size(inner, 176),
                Section = "Last appointment"
            };
            // The list box keeps its data and event wiring, so the host still fills and handles
            // it.
            Reparent(patientsListBox, listCard);
            // flat list inside the card, without its own border.
            patientsListBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            patientsListBox.BackColor = ThemeManager.PaperHigh;
            patientsListBox.Dock = System.Windows.Forms.DockStyle.None;
            patientsListBox.Location = new System.Drawing.Point(16, 42);
            // Leaves 16px on each side plus the shadow. For example, with inner = 272 the width is
            // 240 minus ShadowDepth.
            patientsListBox.Size = new System.Drawing.Size(
                inner - 32 - listCard.ShadowDepth, 118 - listCard.ShadowDepth);
            // Reparent sets Top|Left, so the anchors are reset here to let the list stretch with
            // the card.
            patientsListBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
                | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;

            // Print + Cancelled: side-by-side secondary row forwarding to the host buttons.
            int halfW = (inner - 8) / 2;
            var printPill = new PillButton
            {
                Text = "Print",
                Primary = false,
                GlyphName = "print",
                Size = new System.Drawing.Size(halfW, 36),
                Location = new System.Drawing.Point(0, listCard.Bottom + 12)
            };
            Forward(printPill, printButton);
            var cancelledPill = new PillButton
            {
                Text = "Cancelled",
                Primary = false,
                Size = new System.Drawing.Size(halfW, 36),
                Location = new System.Drawing.Point(printPill.Right + 8, listCard.Bottom + 12)
            };
            Forward(cancelledPill, cancelledAppointmentsButton);

            panel.Controls.Add(newAppt);
            panel.Controls.Add(newPt);
            panel.Controls.Add(patientCard);
            panel.Controls.Add(contactCard);
            panel.Controls.Add(listCard);
            panel.Controls.Add(printPill);
            panel.Controls.Add(cancelledPill);

            // hide the original group boxes; their relevant children now live in the cards.
            if (appointmentGroupBox != null) appointmentGroupBox.Visible = false;
            if (lastPatientsGroupBox != null) lastPatientsGroupBox.Visible = false;

            // hide the host buttons; the pills forward their clicks.
            newAppointmentButton.Visible = false;
            newPatientButton.Visible = false;
            printButton.Visible = false;
            cancelledAppointmentsButton.Visible = false;

            form.Controls.Add(panel);
            panel.BringToFront();
        }

        private static void LayoutContactRow(CardPanel card, System.Windows.Forms.Control valueLabel, string text, int index, int inner)
        {
            // The rows are 26px apart and start below the card's section header. The index runs
            // from 0 to 2: y is 42, 68, 94.
            int y = 42 + index * 26;
            var name = new System.Windows.Forms.Label
            {
                Text = text,
                AutoSize = false,
                Font = new System.Drawing.Font("Segoe UI", 8.25f),
                ForeColor = ThemeManager.InkSoft,
                Location = new System.Drawing.Point(16, y + 4),
                Size = new System.Drawing.Size(58, 18),
                TextAlign = System.Drawing.ContentAlignment.MiddleLeft
            };
            card.Controls.Add(name);

            Reparent(valueLabel, card);
            valueLabel.Font = new System.Drawing.Font("Segoe UI", 9f);
            valueLabel.Location = new System.Drawing.Point(78, y);
            valueLabel.Size = new System.Drawing.Size(inner - 94, 24);
            // The LinkLabel test must come first, because LinkLabel derives from Label and would
            // otherwise take the plain-Label branch.
            if (valueLabel is System.Windows.Forms.LinkLabel link)
            {
                link.LinkColor = ThemeManager.Petrol;
                link.ActiveLinkColor = ThemeManager.PetrolDark;
                link.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            }
            else if (valueLabel is System.Windows.Forms.Label label)
            {
                label.ForeColor = ThemeManager.Ink;
                label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            }
        }

        // ---------------- utilities ----------------

        /// <summary>
        /// Replaces an adopted legacy button with a styled <see cref="PillButton"/> that
        /// forwards clicks. The legacy button is hidden, never removed.
        /// </summary>
        public static PillButton ReplaceWithPill(Button legacy, bool primary)
        {
            if (legacy == null) return null;
            var parent = legacy.Parent;
            var pill = new PillButton
            {
                Text = legacy.Text,
                Primary = primary,
                Bounds = legacy.Bounds,
                Anchor = legacy.Anchor,
                CornerRadius = 16,
                TabIndex = legacy.TabIndex
            };
            Forward(pill, legacy);
            legacy.Visible = false;

            if (parent != null)
            {
                parent.Controls.Add(pill);
            }
            // Brings the pill to the front even when there is no parent, so it sits above the
            // hidden legacy button once added.
            pill.BringToFront();
            return pill;
        }

        /// <summary>
        /// Replaces an original GroupBox with a CardPanel carrying a section header, and
        /// reparents the GroupBox's children (kept below the header) into the card, which
        /// takes its place. The GroupBox is hidden, never removed.
        /// </summary>
        public static CardPanel CardifyGroup(GroupBox group, string section)
        {
            if (group == null) return null;
            var parent = group.Parent;
            var card = new CardPanel
            {
                Location = group.Location,
                Size = group.Size,
                // keep the group's anchor so the card stays bound to the same edges.
                Anchor = group.Anchor,
                Section = section ?? group.Text
            };

            // Copies the children first, because removing them while enumerating group.Controls
            // would change the collection being walked.
            var children = new System.Windows.Forms.Control[group.Controls.Count];
            group.Controls.CopyTo(children, 0);
            foreach (var child in children)
            {
                var p = child.Location;
                group.Controls.Remove(child);
                // Pushes each child down to at least y = 30, so it clears the card's section
                // header.
                child.Location = new System.Drawing.Point(p.X, System.Math.Max(p.Y, 30));
                card.Controls.Add(child);
            }

            group.Visible = false;
            parent?.Controls.Add(card);
            // Sent to the back so that siblings overlapping the old group's area stay on top.
            card.SendToBack();
            return card;
        }

        private static void Reparent(System.Windows.Forms.Control c, System.Windows.Forms.Control newParent)
        {
            if (c == null) return;
            c.Parent?.Controls.Remove(c);
            // Resets the anchor to Top|Left, so anchors that were tied to the old parent's edges
            // do not stretch the control in its new parent. Callers set a different anchor
            // afterwards when they need one.
            c.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            newParent.Controls.Add(c);
            // Brought to the front so the moved control draws above the card's own contents.
            c.BringToFront();
        }

        /// <summary>
        /// Clicking the modern control fires the legacy control's handlers via
        /// PerformClick. A hidden button cannot receive a legitimate click, so the source is
        /// unhidden for the duration of the fire when necessary.
        /// </summary>
        private static void Forward(Button modern, Button legacy)
        {
            // A null legacy leaves the modern control clickable but with no effect.
            if (legacy == null) return;
            modern.Click += (s, e) => FireLegacy(legacy);
        }

        internal static void FireLegacy(System.Windows.Forms.Control legacy)
        {
            if (legacy == null) return;
            // PerformClick does nothing when the button cannot be selected, and a hidden button
            // cannot be, so the legacy control is made visible just for the call and restored
            // afterwards.
            bool wasVisible = legacy.Visible;
            if (!wasVisible) legacy.Visible = true;
            try
            {
                if (legacy is System.Windows.Forms.Button b)
                {
                    b.PerformClick();
                }
                else if (legacy is System.Windows.Forms.IButtonControl bc)
                {
                    bc.PerformClick();
                }
            }
            finally
            {
                // Restores only a control that this call unhid, so a legacy control that was
                // already visible keeps its state.
                if (!wasVisible) legacy.Visible = false;
            }
        }

        private static void SetTip(System.Windows.Forms.Control c, string text)
        {
            // A separate ToolTip is created for each call. It stays alive only through the control
            // association.
            var tip = new System.Windows.Forms.ToolTip();
            tip.SetToolTip(c, text);
        }

        internal static int W(System.Windows.Forms.Control c)
        {
            // Width plus left and right Margin, the space a control takes inside a
            // FlowLayoutPanel.
            return c.Width + c.Margin.Horizontal;
        }
    }
}
