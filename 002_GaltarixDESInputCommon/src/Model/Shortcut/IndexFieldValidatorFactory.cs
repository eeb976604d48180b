/*
 * Picks the IndexFieldValidator subclass that matches a field's data type, through one
 * process-wide factory. Instance builds a default factory on first use and can be replaced by a
 * subclass that overrides NewIndexFieldValidator. The true and false words handed to boolean
 * validators start as Boolean.TrueString and FalseString and can be changed. Every accessor locks
 * one static object shared by all instances.
 */
using System;

namespace Galtarix.DES.Input.Common.Model.Shortcut {

    public class IndexFieldValidatorFactory {
        /// <summary>
        /// These start as "True" and "False", which BoolIndexFieldValidator matches without regard
        /// to case.
        /// </summary>
        private string localizedTrue = Boolean.TrueString, localizedFalse = Boolean.FalseString;
        static private IndexFieldValidatorFactory instance;
        static private readonly object lockObj = new object();

        // set to a non-null value to alter the default behaviour
        static public IndexFieldValidatorFactory Instance {
            get { 
                // Under the lock, two threads that ask at once both get the same single default
                // instance.
                lock (lockObj) {
                    if ( instance == null ) {
                        instance = new IndexFieldValidatorFactory();
                    }
                    return instance;
                }
            }
            set { 
                lock (lockObj) {
                    // Setting null makes the next get build a fresh default factory.
                    instance = value;
                }
            }
        }

        public string LocalizedTrue {
            get { 
                // lockObj is static, so every factory instance shares this one lock.
                lock (lockObj) { 
                    return localizedTrue;
                }
            }
            set { 
                lock (lockObj) {
                    localizedTrue = value;
                }
            }
        }

        public string LocalizedFalse {
            get { 
                lock (lockObj) { 
                    return localizedFalse;
                }
            }
            set { 
                lock (lockObj) {
                    localizedFalse = value;
                }
            }
        }

        public virtual IndexFieldValidator NewIndexFieldValidator(IndexField indexField) {
            IndexFieldValidator indexFieldValidator = null;
            switch(indexField.GetDataType) {
                case IndexField.DataType.STRING:
                    indexFieldValidator = new StringIndexFieldValidator(indexField);
                    break;
                case IndexField.DataType.INT:
                    indexFieldValidator = new IntIndexFieldValidator(indexField);
                    break;
                case IndexField.DataType.FLOAT:
                    indexFieldValidator = new FloatIndexFieldValidator(indexField);
                    break;
                case IndexField.DataType.BOOLEAN:
                    // The lock is held while both words are read, so a validator never pairs words
                    // from two different updates. The property getters take the same lock again,
                    // which Monitor allows on the same thread.
                    lock (lockObj) {
                        // The validator keeps the words it gets here, so later changes to
                        // LocalizedTrue or LocalizedFalse reach only validators created
                        // afterwards.
                        indexFieldValidator = new BoolIndexFieldValidator(indexField, LocalizedTrue, LocalizedFalse);
                    }
                    break;
                case IndexField.DataType.DATE:
                    indexFieldValidator = new DateIndexFieldValidator(indexField);
                    break;
                default:
                    // A data type outside the five cases throws instead of returning null.
                    throw new ArgumentException("Unknown IndexField.DataType value: " + indexField.GetDataType);
            }
            return indexFieldValidator;
        }
    }
}
