/*
 * Runs a modal, multi-step wizard that creates or edits one accounting document and returns it. A
 * loop keys on a step name. Each branch shows one dialog, takes the document back from it, and
 * then reads either the dialog's next step name or its Back flag. Each forward move pushes the
 * current step onto a StackClass, so Back pops the step shown before it, and an empty step name
 * ends the loop. The document and the window position pass from dialog to dialog. Dialog instances
 * are kept, so returning to a step shows the same form again with what was entered.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using common;
using Commons;

namespace evlara.forms
    {
    public class CreateDocWizard
        {


        /// <summary>
        /// Returns null when no step stored a document with an OK result. Otherwise it returns a
        /// one-element array, because the list is appended only on the pass where the loop is about
        /// to stop. A null inputDoc starts create mode; otherwise the dialogs work on the given
        /// document.
        /// </summary>
        public static docClass[] RunCreateDocWizard(docClass inputDoc)
            {

            // In create mode the bottom stack item stays empty, so Back on the document-type step
            // pops "" and ends the wizard. In edit mode the bottom item is the document-type step,
            // so Back there shows that step again instead of closing.
            bool flgCreateMode = (inputDoc == null);
            string firstStackItem = "";
            string step;
            step = CreateDocWizardSteps.GetDocTypeStep ;
            if (inputDoc != null)
                {
                step = CreateDocWizardSteps.GetDocTypeStep ;
                firstStackItem = CreateDocWizardSteps.GetDocTypeStep;
                }
             

            // Replaced by each dialog's getDoc result after it closes, and handed to every dialog
            // created later.
            docClass currentDoc = inputDoc;
            List<docClass> newDocsList = new List<docClass>();

                                    


            // Each dialog is built the first time its step is reached and then reused, so Back and
            // Next show the same instance with its earlier input. Null means the step has not been
            // shown yet or was reset by a change of document type.
            frmCreateDocWizard_DocType dlg_DocType = null;
            frmCreateDocWizard_Recieve dlg_Recieve = null;
            frmCreateDocWizard_Payment dlg_Payment = null;
            frmCreateDocWizard_SetPaymnetType dlg_SetPaymentType = null;
            frmCreateDocWizard_GetMonyeForTankhah dlg_GetMonyeForTankhah = null;
            frmCreateDocWizard_ReturnTankhahRemain dlg_ReturnTankhahRemain = null;
            frmCreateDocWizard_FirstDoc dlg_FirstDoc = null;
            frmCreateDocWizard_Maliat dlg_Maliat = null;
            frmCreateDocWizard_PardakhtGhestVam dlg_PardakhtGhestVam = null;
            frmCreateDocWizard_DaryaftVam dlg_DaryaftVam = null;
            frmCreateDocWizard_ReturnBackCost dlg_ReturnBackCost = null;


            // Holds the cheque ids chosen in the payment-type or petty-cash step. Each of those
            // steps clears the list before filling it, so only the most recent choice remains.
            List<long> chequeIds = new List<long>();

            //Movement
           
            int left = 50;
            // Starting window position. It is updated after every dialog closes, so the next
            // dialog opens where the user left the previous one.
            int top = 70;

            //Movement
            StackClass stackSteps = new StackClass();
            stackSteps.AddItem(firstStackItem);

            // The document from the last dialog that closed with an OK result. Only this document
            // is returned, so a step closed without OK does not replace what an earlier step
            // stored.
            docClass tempDoc=null;



            // Every branch sets step again, either from the dialog's next step name or by popping
            // the stack. The loop runs until one of these yields an empty string.
            while (step != "")
                {
                if (step.Equals(CreateDocWizardSteps.GetDocTypeStep))
                    {
                    // Keeps the document type from before the dialog, so a change made in the
                    // dialog can be detected below.
                    string tmp = "";
                    if (currentDoc != null) tmp = currentDoc.DocType;

                    // A newly built document-type dialog uses its own start position. Only a
                    // reused one is placed at the tracked left and top.
                    if (dlg_DocType == null)
                        dlg_DocType = new frmCreateDocWizard_DocType(currentDoc, flgCreateMode);
                    else
                        {
                        dlg_DocType.Left =  left;
                        dlg_DocType.Top = top;
                        dlg_DocType.StartPosition = FormStartPosition.Manual;
                        }
                    dlg_DocType.ShowDialog();
                    left = dlg_DocType.Left;
                    top = dlg_DocType.Top;
                    // The document is read after every closing, including Back, so edits made
                    // before pressing Back carry forward.
                    currentDoc = dlg_DocType.getDoc();

                    if (dlg_DocType.isPreviousStep)
                        {
                        step = stackSteps.getItem();
                        }
                    else
                        {
                        step = dlg_DocType.nextStepName;
                        stackSteps.AddItem(CreateDocWizardSteps.GetDocTypeStep);
                        }







                    // When the chosen type differs from the earlier one, the document's rows are
                    // dropped and these step dialogs are discarded. The next visit then builds
                    // them fresh from the document as it is now.
                    if (dlg_DocType.getDocType().Equals(tmp) == false)
                        {
                        if (currentDoc != null)
                            {
                            currentDoc.docRows=null;
                            }
                        dlg_Recieve = null;
                        dlg_Payment = null;
                        dlg_SetPaymentType = null;
                        dlg_GetMonyeForTankhah = null;
                        dlg_ReturnTankhahRemain = null;
                        dlg_FirstDoc = null;
                        }
                    }


                else if (step.Equals(CreateDocWizardSteps.CreateFirstDocStep))
                    {                    

                    if (dlg_FirstDoc == null)
                        dlg_FirstDoc = new frmCreateDocWizard_FirstDoc(currentDoc, flgCreateMode);

                    // Cleared before showing because the instance is reused, and a Back pressed
                    // during an earlier showing would otherwise still be set.
                    dlg_FirstDoc.isPreviousStep = false;
                    dlg_FirstDoc.Left =  left;
                    dlg_FirstDoc.Top = top;
                    dlg_FirstDoc.StartPosition = FormStartPosition.Manual;

                    dlg_FirstDoc.ShowDialog();
                    left = dlg_FirstDoc.Left;
                    top = dlg_FirstDoc.Top;
                    currentDoc = dlg_FirstDoc.getDoc();

                    // A document is kept as the result only when this dialog reports OK.
                    if (dlg_FirstDoc.FormResult == FormResultTypes.OK)
                        tempDoc = currentDoc;

                    if (dlg_FirstDoc.isPreviousStep)
                        {
                        step = stackSteps.getItem();
                        }
                    else
                        {
                        // Only forward moves push, and they push this step, so Back on the next
                        // dialog returns here. Example: document type, then first doc, then
                        // payment type leaves the stack as [bottom item, document type, first
                        // doc]; Back on payment type pops first doc.
                        step = dlg_FirstDoc.nextStepName;
                        stackSteps.AddItem(CreateDocWizardSteps.CreateFirstDocStep);
                        }
                    }


                else if (step.Equals(CreateDocWizardSteps.CreateRecieveDocStep))
                    {
                    

                    if (dlg_Recieve == null)
                        dlg_Recieve = new frmCreateDocWizard_Recieve(currentDoc, flgCreateMode);

                    dlg_Recieve.isPreviousStep = false;
                    dlg_Recieve.Left =  left;
                    dlg_Recieve.Top = top;
                    dlg_Recieve.StartPosition = FormStartPosition.Manual;

                    dlg_Recieve.ShowDialog();
                    left = dlg_Recieve.Left;
                    top = dlg_Recieve.Top;
                    currentDoc = dlg_Recieve.getDoc();

                    if (dlg_Recieve.FormResult == FormResultTypes.OK)
                        tempDoc = currentDoc;

                    if (dlg_Recieve.isPreviousStep)
                        {
                        step = stackSteps.getItem();
                        }
                    else
                        {
                        step = dlg_Recieve.nextStepName;
                        stackSteps.AddItem(CreateDocWizardSteps.CreateRecieveDocStep);
                        }
                    }


                else if (step.Equals(CreateDocWizardSteps.ReturnBackCostStep))
                    {                    

                    // Follows the same pattern as the receive step: reuse the instance, reset
                    // Back, place it, show it, and keep the document on OK.
                    if (dlg_ReturnBackCost == null)
                        dlg_ReturnBackCost = new frmCreateDocWizard_ReturnBackCost (currentDoc, flgCreateMode);

                    dlg_ReturnBackCost.isPreviousStep = false;
                    dlg_ReturnBackCost.Left = left;
                    dlg_ReturnBackCost.Top = top;
                    dlg_ReturnBackCost.StartPosition = FormStartPosition.Manual;
                    dlg_ReturnBackCost.ShowDialog();
                    left = dlg_ReturnBackCost.Left;
                    top = dlg_ReturnBackCost.Top;

                    currentDoc = dlg_ReturnBackCost.getDoc();

                    if (dlg_ReturnBackCost.FormResult == FormResultTypes.OK)
                        tempDoc = currentDoc;

                    if (dlg_ReturnBackCost.isPreviousStep)
                        {
                        step = stackSteps.getItem();
                        }
                    else
                        {
                        step = dlg_ReturnBackCost.nextStepName;
                        stackSteps.AddItem(CreateDocWizardSteps.ReturnBackCostStep);
                        }
                    }



                else if (step.Equals(CreateDocWizardSteps.CreatePaymentDocStep))
                    {
                   
                    if (dlg_Payment == null)
                        dlg_Payment = new frmCreateDocWizard_Payment(currentDoc, flgCreateMode);
                    

                    dlg_Payment.isPreviousStep = false;
                    dlg_Payment.Left =  left;
                    dlg_Payment.Top = top;
                    dlg_Payment.StartPosition = FormStartPosition.Manual;

                    dlg_Payment.ShowDialog();
                    left = dlg_Payment.Left;
                    top = dlg_Payment.Top;
                    currentDoc = dlg_Payment.getDoc();


                    // No FormResult check happens here, so tempDoc keeps whatever an earlier step
                    // last stored.
                    if (dlg_Payment.isPreviousStep)
                        {
                        step = stackSteps.getItem();
                        }
                    else
                        {
                        step = dlg_Payment.nextStepName;
                        stackSteps.AddItem(CreateDocWizardSteps.CreatePaymentDocStep);
                        }
                    }
                else if (step.Equals(CreateDocWizardSteps.MaliatStep))
                    {
                    

                    // Like the payment step, this step does not touch tempDoc.
                    if (dlg_Maliat == null)
                        dlg_Maliat = new frmCreateDocWizard_Maliat(currentDoc, flgCreateMode);

                    dlg_Maliat.isPreviousStep = false;
                    dlg_Maliat.Left =  left;
                    dlg_Maliat.Top = top;
                    dlg_Maliat.StartPosition = FormStartPosition.Manual;

                    dlg_Maliat.ShowDialog();
                    left = dlg_Maliat.Left;
                    top = dlg_Maliat.Top;
                    currentDoc = dlg_Maliat.getDoc();

                    if (dlg_Maliat.isPreviousStep)
                        {
                        step = stackSteps.getItem();
                        }
                    else
                        {
                        step = dlg_Maliat.nextStepName;
                        stackSteps.AddItem(CreateDocWizardSteps.MaliatStep);
                        }
                    }
                else if (step.Equals(CreateDocWizardSteps.CreatePardakhtVamGhestDocStep))
                    {
                    

                    if (dlg_PardakhtGhestVam == null)
                        dlg_PardakhtGhestVam = new frmCreateDocWizard_PardakhtGhestVam(currentDoc, flgCreateMode);

                    dlg_PardakhtGhestVam.isPreviousStep = false;
                    dlg_PardakhtGhestVam.Left =  left;
                    dlg_PardakhtGhestVam.Top = top;
                    dlg_PardakhtGhestVam.StartPosition = FormStartPosition.Manual;

                    dlg_PardakhtGhestVam.ShowDialog();
                    left = dlg_PardakhtGhestVam.Left;
                    top = dlg_PardakhtGhestVam.Top;
                    currentDoc = dlg_PardakhtGhestVam.getDoc();

                    if (dlg_PardakhtGhestVam.isPreviousStep)
                        {
                        step = stackSteps.getItem();
                        }
                    else
                        {
                        step = dlg_PardakhtGhestVam.nextStepName;
                        stackSteps.AddItem(CreateDocWizardSteps.CreatePardakhtVamGhestDocStep);
                        }
                    }
                else if (step.Equals(CreateDocWizardSteps.CreateDaryaftVamDocStep))
                    {

                    if (dlg_DaryaftVam == null)
                        dlg_DaryaftVam = new frmCreateDocWizard_DaryaftVam(currentDoc, flgCreateMode);

                    dlg_DaryaftVam.isPreviousStep = false;
                    dlg_DaryaftVam.Left = left;
                    dlg_DaryaftVam.Top = top;
                    dlg_DaryaftVam.StartPosition = FormStartPosition.Manual;

                    dlg_DaryaftVam.ShowDialog();
                    left = dlg_DaryaftVam.Left;
                    top = dlg_DaryaftVam.Top;
                    currentDoc = dlg_DaryaftVam.getDoc();

                    if (dlg_DaryaftVam.isPreviousStep)
                        {
                        step = stackSteps.getItem();
                        }
                    else
                        {
                        step = dlg_DaryaftVam.nextStepName;
                        stackSteps.AddItem(CreateDocWizardSteps.CreateDaryaftVamDocStep);
                        }
                    }
                else if (step.Equals(CreateDocWizardSteps.SetPaymentTypeStep))
                    {
                    

                    // Built from currentDoc as it stands on the first visit. A later change of
                    // document type nulls it, so it is rebuilt from the new document.
                    if (dlg_SetPaymentType == null)
                        dlg_SetPaymentType = new frmCreateDocWizard_SetPaymnetType(currentDoc, flgCreateMode );

                    dlg_SetPaymentType.isPreviousStep = false;
                    dlg_SetPaymentType.Left =  left;
                    dlg_SetPaymentType.Top = top;
                    dlg_SetPaymentType.StartPosition = FormStartPosition.Manual;
                    // Runs before every showing, so a reused dialog reloads its data on each visit
                    // and not only when it is created.
                    dlg_SetPaymentType.loadData ();
                    dlg_SetPaymentType.ShowDialog();
                    // Cleared first so that ids from an earlier visit do not stay in the list when
                    // the dialog now returns none or fewer.
                    chequeIds.Clear();
                    if (dlg_SetPaymentType.getChequeIds() != null)
                        {
                        chequeIds.AddRange(dlg_SetPaymentType.getChequeIds());
                        }
                    left = dlg_SetPaymentType.Left;
                    top = dlg_SetPaymentType.Top;
                    currentDoc = dlg_SetPaymentType.getDoc();

                    if (dlg_SetPaymentType.FormResult == FormResultTypes.OK)
                        tempDoc = currentDoc;


                    if (dlg_SetPaymentType.isPreviousStep)
                        {
                        step = stackSteps.getItem();
                        }
                    else
                        {
                        step = dlg_SetPaymentType.nextStepName;
                        stackSteps.AddItem(CreateDocWizardSteps.SetPaymentTypeStep);
                        }
                    }

                else if (step.Equals(CreateDocWizardSteps.CreateGetMonyForTankhahDocStep))
                    {
                    

                    if (dlg_GetMonyeForTankhah == null)
                        dlg_GetMonyeForTankhah = new frmCreateDocWizard_GetMonyeForTankhah(currentDoc, flgCreateMode);

                    dlg_GetMonyeForTankhah.isPreviousStep = false;
                    dlg_GetMonyeForTankhah.Left =  left;
                    dlg_GetMonyeForTankhah.Top = top;
                    dlg_GetMonyeForTankhah.StartPosition = FormStartPosition.Manual;

                    dlg_GetMonyeForTankhah.ShowDialog();
                    chequeIds.Clear();
                    // A value of -1 means no cheque was chosen, and in that case the list stays
                    // empty.
                    if (dlg_GetMonyeForTankhah.getChequeId() != -1L)
                        { chequeIds.Add( dlg_GetMonyeForTankhah.getChequeId()) ;  }

                    left = dlg_GetMonyeForTankhah.Left;
                    top = dlg_GetMonyeForTankhah.Top;
                    currentDoc = dlg_GetMonyeForTankhah.getDoc();

                    if (dlg_GetMonyeForTankhah.FormResult == FormResultTypes.OK)
                        tempDoc = currentDoc;

                    if (dlg_GetMonyeForTankhah.isPreviousStep)
                        {
                        step = stackSteps.getItem();
                        }
                    else
                        {
                        step = dlg_GetMonyeForTankhah.nextStepName;
                        stackSteps.AddItem(CreateDocWizardSteps.CreateGetMonyForTankhahDocStep);
                        }
                    }

                else if (step.Equals(CreateDocWizardSteps.CreateReturnTankhahRemainDocStep))
                    {
                   

                    if (dlg_ReturnTankhahRemain  == null)
                        dlg_ReturnTankhahRemain = new frmCreateDocWizard_ReturnTankhahRemain(currentDoc, flgCreateMode);

                    dlg_ReturnTankhahRemain.isPreviousStep = false;
                    dlg_ReturnTankhahRemain.Left =  left;
                    dlg_ReturnTankhahRemain.Top = top;
                    dlg_ReturnTankhahRemain.StartPosition = FormStartPosition.Manual;

                    dlg_ReturnTankhahRemain.ShowDialog();

                    left = dlg_ReturnTankhahRemain.Left;
                    top = dlg_ReturnTankhahRemain.Top;
                    currentDoc = dlg_ReturnTankhahRemain.getDoc();
                    // The result is kept only on OK, the same as in the other steps that store
                    // tempDoc.
                    if (dlg_ReturnTankhahRemain.FormResult == FormResultTypes.OK)
                        tempDoc = currentDoc;

                    if (dlg_ReturnTankhahRemain.isPreviousStep)
                        {
                        step = stackSteps.getItem();
                        }
                    else
                        {
                        step = dlg_ReturnTankhahRemain.nextStepName;
                        stackSteps.AddItem(CreateDocWizardSteps.CreateReturnTankhahRemainDocStep);
                        }
                    }

               

                // This point is reached when a dialog gave an empty next step or a Back popped the
                // empty bottom item or found the stack empty. The loop then stops, so the add
                // below runs at most once.
                if (step.Equals(""))
                    {
                   
                    if (tempDoc != null)
                        {
                        newDocsList.Add(tempDoc);
                        //After every suceessfull doc creation we increase the docsCounter
                        ZalroNex.Properties.Settings.Default.DocsCounter++;
                        }
                    }
                }

            // An empty list becomes null rather than an empty array.
            if (newDocsList.Count > 0) return newDocsList.ToArray();

            return null;
            }




        }
    }
