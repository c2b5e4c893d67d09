/*
 * Runs a twelve-question scored questionnaire in a dialog and reports a total score and a class of
 * I, II or III. The constructor builds the question list, and Show renders one question at a time
 * as radio buttons. Each answer's Selected flag keeps the choice when the user moves between
 * questions. Every radio toggle adds or subtracts that answer's points from Score, rescans all
 * questions for a selected critical answer, and calls UpdateScore to pick the class. Next on the
 * last question sets DialogResult to OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Dalritor
{
	public class DialogDeti : FormBase
	{
		/// <summary>
		/// Zero-based position of the question now on screen. Show sets it, and the Next and
		/// Previous handlers step from it.
		/// </summary>
		private int detiQuestionIndex;
		/// <summary>
		/// True while any selected answer in any question is marked critical. It forces class III
		/// whatever the score.
		/// </summary>
		private bool detiScoreCritical;
		
		private System.ComponentModel.IContainer components;
		private Label questionIndicatorLabel;
		private FlowLayoutPanel answersFlowLayoutPanel;
		private Label scoreLabel;
		private Label questionLabel;
		private Label scoreCaptionLabel;
		private Dalritor.UI.SlButton previousButton;
		private Dalritor.UI.SlButton nextButton;
		private Label categoryLabel;
		private Label infoLabel;
		private Label classLabel;
		private Label classCaptionLabel;

		/// <summary>
		/// One question: the category heading, its text, and its answers in display order.
		/// </summary>
		private class DetiQuestion
		{
			public string Category { get; }
			public string Question { get; }
			public List<DetiQuestionAnswer> Answers { get; } = new List<DetiQuestionAnswer>();
			
			public DetiQuestion(string category, string question)
			{
				this.Category = category;
				this.Question = question;
			}
			
			public void Add(string answer, int score, bool critical = false)
			{
				this.Answers.Add(new DetiQuestionAnswer(answer, score, critical));
			}
		}
		
		/// <summary>
		/// One answer option with its points. Selected persists the user's choice across page
		/// changes, and Critical marks answers that force class III and show in red.
		/// </summary>
		private class DetiQuestionAnswer
		{
			public string Answer { get; }
			public int Score { get; }
			public bool Selected { get; set; }
			public bool Critical { get; }

			public DetiQuestionAnswer(string answer, int score, bool critical)
			{
				this.Answer = answer;
				this.Score = score;
				this.Critical = critical;
			}
		}

		private List<DetiQuestion> detiQuestionsList = new List<DetiQuestion>();
		
		public int Score { get; private set; }
		/// <summary>
		/// Starts at "I", which matches the initial Score of 0.
		/// </summary>
		public string Class { get; private set; } = "I";

		public DialogDeti()
		{
			InitializeComponent();

			// Let the dialog to be maximized
			this.FormBorderStyle = FormBorderStyle.Sizable;
			this.MaximizeBox = true;
			this.MinimumSize = new Size(650, 540);

			scoreCaptionLabel.AutoEllipsis = true;
			classCaptionLabel.AutoEllipsis = true;
			questionIndicatorLabel.AutoEllipsis = true;
			infoLabel.AutoEllipsis = true;

			// Each question can score at most 5, so twelve questions give a maximum of 60 before
			// the class thresholds in UpdateScore apply.
			DetiQuestion question1 = Add(DetiStrings.group_a, DetiStrings.question1);
			question1.Add(DetiStrings.question1_a1, 1);
			question1.Add(DetiStrings.question1_a2, 2);
			question1.Add(DetiStrings.question1_a3, 2);
			question1.Add(DetiStrings.question1_a4, 5);
			question1.Add(DetiStrings.question1_a5, 5);
			
			DetiQuestion question2 = Add(DetiStrings.group_a, DetiStrings.question2);
			question2.Add(DetiStrings.question2_a1, 1);
			question2.Add(DetiStrings.question2_a2, 2);
			question2.Add(DetiStrings.question2_a3, 2);
			question2.Add(DetiStrings.question2_a4, 5);
			
			DetiQuestion question3 = Add(DetiStrings.group_a, DetiStrings.question3);
			question3.Add(DetiStrings.question3_a1, 1);
			question3.Add(DetiStrings.question3_a2, 2);
			question3.Add(DetiStrings.question3_a3, 5);
			
			DetiQuestion question4 = Add(DetiStrings.group_b, DetiStrings.question4);
			question4.Add(DetiStrings.question4_a1, 1);
			question4.Add(DetiStrings.question4_a2, 2);
			question4.Add(DetiStrings.question4_a3, 5);
			
			DetiQuestion question5 = Add(DetiStrings.group_b, DetiStrings.question5);
			question5.Add(DetiStrings.question5_a1, 1);
			question5.Add(DetiStrings.question5_a2, 1);
			question5.Add(DetiStrings.question5_a3, 2);
			question5.Add(DetiStrings.question5_a4, 2);
			question5.Add(DetiStrings.question5_a5, 5);
			question5.Add(DetiStrings.question5_a6, 5);
			
			DetiQuestion question6 = Add(DetiStrings.group_b, DetiStrings.question6);
			question6.Add(DetiStrings.question6_a1, 1);
			question6.Add(DetiStrings.question6_a2, 1);
			question6.Add(DetiStrings.question6_a3, 2);
			question6.Add(DetiStrings.question6_a4, 2);
			question6.Add(DetiStrings.question6_a5, 5, true);
			question6.Add(DetiStrings.question6_a6, 5);
			
			DetiQuestion question7 = Add(DetiStrings.group_b, DetiStrings.question7);
			question7.Add(DetiStrings.question7_a1, 1);
			question7.Add(DetiStrings.question7_a2, 2);
			question7.Add(DetiStrings.question7_a3, 2);
			question7.Add(DetiStrings.question7_a4, 5);
			question7.Add(DetiStrings.question7_a5, 5);
			question7.Add(DetiStrings.question7_a6, 5, true);
			
			DetiQuestion question8 = Add(DetiStrings.group_b, DetiStrings.question8);
			question8.Add(DetiStrings.question8_a1, 1);
			question8.Add(DetiStrings.question8_a2, 1);
			question8.Add(DetiStrings.question8_a3, 1);
			question8.Add(DetiStrings.question8_a4, 2);
			question8.Add(DetiStrings.question8_a5, 2);
			question8.Add(DetiStrings.question8_a6, 2);
			question8.Add(DetiStrings.question8_a7, 2);
			question8.Add(DetiStrings.question8_a8, 2);
			question8.Add(DetiStrings.question8_a9, 5);
			question8.Add(DetiStrings.question8_a10, 5);
			question8.Add(DetiStrings.question8_a11, 5);
			question8.Add(DetiStrings.question8_a12, 5);
			question8.Add(DetiStrings.question8_a13, 5);
			question8.Add(DetiStrings.question8_a14, 5);
			question8.Add(DetiStrings.question8_a15, 5);
			
			DetiQuestion question9 = Add(DetiStrings.group_b, DetiStrings.question9);
			question9.Add(DetiStrings.question9_a1, 1);
			question9.Add(DetiStrings.question9_a2, 5);
			
			DetiQuestion question10 = Add(DetiStrings.group_b, DetiStrings.question10);
			question10.Add(DetiStrings.question10_a1, 1);
			question10.Add(DetiStrings.question10_a2, 2);
			question10.Add(DetiStrings.question10_a3, 2);
			question10.Add(DetiStrings.question10_a4, 5);
			question10.Add(DetiStrings.question10_a5, 5, true);
			
			DetiQuestion question11 = Add(DetiStrings.group_b, DetiStrings.question11);
			question11.Add(DetiStrings.question11_a1, 2);
			question11.Add(DetiStrings.question11_a2, 2);
			question11.Add(DetiStrings.question11_a3, 5, true);
			question11.Add(DetiStrings.question11_a4, 5, true);
			
			DetiQuestion question12 = Add(DetiStrings.group_b, DetiStrings.question12);
			question12.Add(DetiStrings.question12_a1, 2);
			question12.Add(DetiStrings.question12_a2, 5, true);
			question12.Add(DetiStrings.question12_a3, 5, true);
			question12.Add(DetiStrings.question12_a4, 5, true);
			question12.Add(DetiStrings.question12_a5, 5, true);

			// The list must be non-empty here, or the indexer in Show throws.
			Show(0);
		}
		
		/// <summary>
		/// Appends a new question to the list and returns it so the caller can add answers. List
		/// order is the display and navigation order.
		/// </summary>
		private DetiQuestion Add(string category, string question)
		{
			var result = new DetiQuestion(category, question);
			this.detiQuestionsList.Add(result);
			return result;
		}
		
		/// <summary>
		/// Shows Score and maps it to a class, colouring both labels the same. Score above 24 or
		/// any critical answer gives III (red), 19 to 24 gives II (orange), and 18 or less gives I
		/// (green). For example, 25 gives III, 24 gives II and 18 gives I, while 10 with a critical
		/// answer still gives III.
		/// </summary>
		private void UpdateScore()
		{
			// Fill the score
			this.scoreLabel.Text = this.Score.ToString();
			
			// Calc the class
			if (this.Score > 24 || this.detiScoreCritical)
			{
				scoreLabel.ForeColor = Color.Red;
				this.classLabel.Text = this.Class = "III";
			}
			else if (this.Score > 18)
			{
				scoreLabel.ForeColor = Color.Orange;
				this.classLabel.Text = this.Class = "II";
			}
			else
			{
				scoreLabel.ForeColor = Color.LimeGreen;
				this.classLabel.Text = this.Class = "I";
			}
			this.classLabel.ForeColor = this.scoreLabel.ForeColor;
		}
		
		/// <summary>
		/// Rebuilds the answer panel for the question at index, which must be in range. The
		/// question counter is one-based, so index 0 of 12 shows 1 and 12 in the question_count
		/// format.
		/// </summary>
		private void Show(int index)
		{
			// Get the question
			var question = this.detiQuestionsList[index];

			// Question indicator
			this.questionIndicatorLabel.Text = string.Format(
				DetiStrings.question_count, 
				index + 1, 
				this.detiQuestionsList.Count);

			// DETI blocks
			this.categoryLabel.Text = question.Category;

			// Question text
			this.questionLabel.Text = question.Question;

			// Question answers
			this.answersFlowLayoutPanel.Controls.Clear();
			foreach (DetiQuestionAnswer detiQuestionAnswer in question.Answers)
			{
				// New answer
				RadioButton answerButton = new RadioButton();
				answerButton.Text = detiQuestionAnswer.Answer;
				// Checked is restored before the CheckedChanged handler is attached, so showing a
				// question again does not add its stored answer's points a second time.
				answerButton.Checked = detiQuestionAnswer.Selected;
				answerButton.AutoSize = true;
				// Each handler captures its own answer and button, so toggling updates just that
				// answer's Selected flag and points.
				answerButton.CheckedChanged += delegate
				{
					// Save the answer
					detiQuestionAnswer.Selected = answerButton.Checked;

					// Add or sub the score
					if (detiQuestionAnswer.Selected)
					{
						this.Score += detiQuestionAnswer.Score;
					}
					else
					{
						this.Score -= detiQuestionAnswer.Score;
					}

					// If checked then uncheck all other answers
					if (answerButton.Checked)
					{
						// Unchecking the other buttons fires their handlers, and a previously
						// selected one subtracts its points. Switching from an answer worth 2 to
						// one worth 5 therefore leaves a net change of +3 for this question.
						foreach (RadioButton rb in this.answersFlowLayoutPanel.Controls)
						{
							if (!ReferenceEquals(rb, answerButton))
							{
								rb.Checked = false;
							}
						}
					}

					// Calc critical score
					this.detiScoreCritical = false;
					// The flag is rebuilt from every question, not only the visible one, so
					// clearing a critical answer elsewhere is reflected correctly.
					foreach (DetiQuestion q in this.detiQuestionsList)
					{
						foreach (DetiQuestionAnswer a in q.Answers)
						{
							if (a.Selected && a.Critical)
							{
								this.detiScoreCritical = true;
							}
						}
					}

					// Show new score in UI
					this.UpdateScore();
				};

				// If it's critical
				if (detiQuestionAnswer.Critical)
				{
					answerButton.ForeColor = Color.Red;
				}
				
				// Add to
				this.answersFlowLayoutPanel.Controls.Add(answerButton);
			}
			
			// Save current position
			this.detiQuestionIndex = index;
			
			// Finish
			this.previousButton.Enabled = index > 0;
			// On the last question the Next button becomes Finish, and nextButton_Click then ends
			// the dialog instead of advancing.
			if (index >= this.detiQuestionsList.Count - 1)
			{
				this.nextButton.Text = DetiStrings.finish;
			}
			else
			{
				this.nextButton.Text = DetiStrings.next;
			}
		}

		/// <summary>
		/// Advances one question, or on the last one sets DialogResult to OK, which closes a
		/// modally shown form and leaves Score and Class readable by the caller.
		/// </summary>
		private void nextButton_Click(object sender, EventArgs e)
		{
			if (this.detiQuestionIndex < this.detiQuestionsList.Count - 1)
			{
				this.Show(this.detiQuestionIndex + 1);
			}
			else
			{
				this.DialogResult = DialogResult.OK;
			}
		}

		/// <summary>
		/// The guard repeats what the disabled state of the button already enforces on the first
		/// question.
		/// </summary>
		private void previousButton_Click(object sender, EventArgs e)
		{
			if (this.detiQuestionIndex > 0)
			{
				this.Show(this.detiQuestionIndex - 1);
			}
		}

		/// <summary>
		/// Disposes designer components when they exist, then lets the base form release its
		/// controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the controls and applies their layout and text from the form's resources.
		/// AcceptButton makes Enter act as Next.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogDeti));
			this.questionIndicatorLabel = new Label();
			this.answersFlowLayoutPanel = new FlowLayoutPanel();
			this.scoreLabel = new Label();
			this.questionLabel = new Label();
			this.scoreCaptionLabel = new Label();
			this.previousButton = new Dalritor.UI.SlButton();
			this.nextButton = new Dalritor.UI.SlButton();
			this.categoryLabel = new Label();
			this.infoLabel = new Label();
			this.classLabel = new Label();
			this.classCaptionLabel = new Label();
			this.SuspendLayout();
			// 
			// questionIndicatorLabel
			// 
			resources.ApplyResources(this.questionIndicatorLabel, "questionIndicatorLabel");
			this.questionIndicatorLabel.Name = "questionIndicatorLabel";
			// 
			// answersFlowLayoutPanel
			// 
			resources.ApplyResources(this.answersFlowLayoutPanel, "answersFlowLayoutPanel");
			this.answersFlowLayoutPanel.BackColor = Color.White;
			this.answersFlowLayoutPanel.Name = "answersFlowLayoutPanel";
			// 
			// scoreLabel
			// 
			resources.ApplyResources(this.scoreLabel, "scoreLabel");
			this.scoreLabel.ForeColor = Color.LimeGreen;
			this.scoreLabel.Name = "scoreLabel";
			// 
			// questionLabel
			// 
			resources.ApplyResources(this.questionLabel, "questionLabel");
			this.questionLabel.Name = "questionLabel";
			// 
			// scoreCaptionLabel
			// 
			resources.ApplyResources(this.scoreCaptionLabel, "scoreCaptionLabel");
			this.scoreCaptionLabel.Name = "scoreCaptionLabel";
			// 
			// previousButton
			// 
			resources.ApplyResources(this.previousButton, "previousButton");
			this.previousButton.DialogResult = DialogResult.None;
			this.previousButton.Image = null;
			this.previousButton.Name = "previousButton";
			this.previousButton.Style = Dalritor.UI.SlButtonStyle.Default;
			this.previousButton.Click += new EventHandler(this.previousButton_Click);
			// 
			// nextButton
			// 
			resources.ApplyResources(this.nextButton, "nextButton");
			this.nextButton.DialogResult = DialogResult.None;
			this.nextButton.Image = null;
			this.nextButton.Name = "nextButton";
			this.nextButton.Style = Dalritor.UI.SlButtonStyle.Default;
			this.nextButton.Click += new EventHandler(this.nextButton_Click);
			// 
			// categoryLabel
			// 
			resources.ApplyResources(this.categoryLabel, "categoryLabel");
			this.categoryLabel.Name = "categoryLabel";
			// 
			// infoLabel
			// 
			resources.ApplyResources(this.infoLabel, "infoLabel");
			this.infoLabel.Name = "infoLabel";
			// 
			// classLabel
			// 
			resources.ApplyResources(this.classLabel, "classLabel");
			this.classLabel.ForeColor = Color.LimeGreen;
			this.classLabel.Name = "classLabel";
			// 
			// classCaptionLabel
			// 
			resources.ApplyResources(this.classCaptionLabel, "classCaptionLabel");
			this.classCaptionLabel.Name = "classCaptionLabel";
			// 
			// DialogDeti
			// 
			this.AcceptButton = this.nextButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.None;
			this.Controls.Add(this.classCaptionLabel);
			this.Controls.Add(this.classLabel);
			this.Controls.Add(this.infoLabel);
			this.Controls.Add(this.categoryLabel);
			this.Controls.Add(this.previousButton);
			this.Controls.Add(this.nextButton);
			this.Controls.Add(this.scoreCaptionLabel);
			this.Controls.Add(this.questionLabel);
			this.Controls.Add(this.scoreLabel);
			this.Controls.Add(this.answersFlowLayoutPanel);
			this.Controls.Add(this.questionIndicatorLabel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DialogDeti";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
